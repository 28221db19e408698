/*
 * Checks fighting in Mission 0: timed enemy waves, fire between ships and bases, bullets, radar
 * targeting, the safe zone and the refund of idle allies. Each test reloads the scene through
 * Play.Start, places ships with Play.Spawn, which holds them still, and moves time on with typed
 * "wait" commands, some of whose printed output is read. A destroyed object is checked with ==
 * null, relying on UnityEngine.Object comparing a destroyed object as equal to null.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FightTests
{
    [Fact]
    public void EveryTwentySecondsAWaveGoesForTheNearestCapturedBase()
    {
        Play.Start("Mission 0");
        // After 19 seconds the countdown shows 1 s left, so the first wave is due at 20 s, and no
        // enemy exists before it.
        Assert.Contains("Invasion: 1 s.\nWave #0\n", Play.Type("wait 19"));
        Assert.Empty(Play.All<EnemyScript>());
        // Three more seconds cross the 20 s mark, so wave #1 is announced.
        Assert.Contains("Wave #1\n", Play.Type("wait 3"));
        // Single throws unless exactly one base starts captured, so the test also pins Mission 0's
        // layout.
        Transform home = Play.All<BaseScript>().Single(b => b.captured == 1).transform;
        EnemyScript[] wave = Play.All<EnemyScript>();
        Assert.Equal(11, wave.Length);
        Assert.All(wave, e => Assert.Equal(home, e.target));
        // Summed distance to the home base over all 11 ships; one second later it must have shrunk
        // by more than 10 in total.
        float before = wave.Sum(e => (e.transform.position - home.position).magnitude);
        Play.Type("wait 1");
        Assert.True(wave.Sum(e => (e.transform.position - home.position).magnitude) < before - 10);

        Play.Type("wait 20");
        // After the next wave there are 16 enemies in all.
        Assert.Equal(16, Play.All<EnemyScript>().Length);
        Play.Type("wait 100");
        // At least one enemy of model 1 shows up after a further 100 seconds.
        Assert.Contains(Play.All<EnemyScript>(), e => e.model == 1);
    }

    [Fact]
    public void ShipsInRangeFireAndWhatFallsToZeroHpIsLost()
    {
        Play.Start("Mission 0");
        BaseScript home = Play.All<BaseScript>().Single(b => b.captured == 1);
        // Held 8 units from the home base along z, close enough for both to fire.
        EnemyScript enemy = Play.Spawn(0, home.transform.position + new Vector3(0, 0, 8));
        // With 3 hp, one shot has landed after 1.5 s (3 to 1), and a second by 3 s drops it to
        // zero, which uncaptures the base.
        home.hp = 3;
        Assert.Contains("\nbase\n", Play.Type("wait 1.5"));
        Assert.Equal(1, home.hp);
        Play.Type("wait 1.5");
        // A lost base is retagged "baseUncaptured", marked not captured and its model hidden, and
        // the enemy turns to an object tagged "ship".
        Assert.Equal(("baseUncaptured", 0, false), (home.tag, home.captured, home.basemodel.gameObject.activeSelf));
        Assert.Equal("ship", enemy.target.tag);

        // Zero hp is enough for the enemy to be destroyed within 0.1 s.
        enemy.hp = 0;
        Play.Type("wait 0.1");
        Assert.True(enemy == null);
    }

    [Fact]
    public void BulletHurtsOnlyAnotherTagThanItsShootersAndLastsTwoSeconds()
    {
        Play.Start("Mission 0");
        // Model 0 is an enemy and model 3 an ally, placed far apart so only the test's bullets
        // reach them.
        EnemyScript enemy = Play.Spawn(0, new Vector3(30, 0, -30)), ally = Play.Spawn(3, new Vector3(-30, 0, -30));
        Play.Type("wait 1");
        // Builds a bullet from the enemy's own prefab, marked as fired by "enemy" and dealing 2
        // damage.
        bulletScript Shoot(Vector3 at)
        {
            bulletScript bullet = Object.Instantiate(enemy.bulletPrefab, at, new Quaternion()).GetComponent<bulletScript>();
            bullet.motherTag = "enemy";
            bullet.dmg = 2;
            return bullet;
        }
        bulletScript atEnemy = Shoot(enemy.transform.position), atAlly = Shoot(ally.transform.position);
        Play.Type("wait 0.1");
        // Only the ally is hurt (10 to 8), and that bullet is destroyed on the hit, while the one
        // inside the enemy stays until its 2 s lifetime ends.
        Assert.Equal((10f, 8f), (enemy.hp, ally.hp));
        Assert.True(atAlly == null);
        Assert.False(atEnemy == null);
        Play.Type("wait 2");
        Assert.True(atEnemy == null);
    }

    [Fact]
    public void RadarTakesWhatEntersAndDropsWhatLeaves()
    {
        Play.Start("Mission 0");
        // The ally is aimed at the far enemy first, so the radar's change of target can be seen.
        EnemyScript far = Play.Spawn(0, new Vector3(40, 0, -30)), ally = Play.Spawn(3, new Vector3(-40, 0, -30));
        ally.target = far.transform;
        Play.Type("wait 1");
        // Spawned 10 units from the ally, inside its radar, which makes it the new target.
        EnemyScript near = Play.Spawn(0, new Vector3(-40, 0, -20));
        Play.Type("wait 0.1");
        Assert.Equal(near.transform, ally.target);

        near.transform.position = new Vector3(-40, 0, 60);
        // Called again after the move so the ship is held at its new position outside the radar.
        near.stopIt();
        Play.Type("wait 0.1");
        Assert.Equal(far.transform, ally.target);
    }

    [Fact]
    public void DestroyedTargetCountsAsNone()
    {
        Play.Start("Mission 0");
        EnemyScript first = Play.Spawn(0, new Vector3(30, 0, -30)), second = Play.Spawn(0, new Vector3(30, 0, 30));
        EnemyScript ally = Play.Spawn(3, new Vector3(-30, 0, -30));
        ally.target = first.transform;
        Play.Type("wait 1");
        // Destroying the current target makes the ally choose the remaining enemy.
        Object.Destroy(first.gameObject);
        Play.Type("wait 0.1");
        Assert.Equal(second.transform, ally.target);
    }

    [Fact]
    public void OutsideTheSafeZoneShipsLoseTwoHpASecond()
    {
        Play.Start("Mission 0");
        ShipScript ship = Play.One<ShipScript>();
        Play.Spawn(0, new Vector3(40, 0, -30));
        EnemyScript ally = Play.Spawn(3, new Vector3(-40, 0, -20));
        Play.Type("wait 1");
        // Both ships are moved out to z = -50, outside the safe zone, and lose 2 hp over one
        // second: 100 to 98 and 10 to 8.
        ship.transform.position = new Vector3(0, 0, -50);
        ally.transform.position = new Vector3(-40, 0, -50);
        ally.stopIt();
        Play.Type("wait 1");
        Assert.Equal((98, 8), (ship.hp, ally.hp), Close);
        // Back inside, one more second costs nothing, so the hp stays at 98 and 8.
        ship.transform.position = new Vector3(0, 0, -10);
        ally.transform.position = new Vector3(-40, 0, -20);
        ally.stopIt();
        Play.Type("wait 1");
        Assert.Equal((98, 8), (ship.hp, ally.hp), Close);
    }

    /// <summary>
    /// Allows 0.05 hp either way, since damage per second builds up frame by frame.
    /// </summary>
    static readonly System.Func<(float, float), (float, float), bool> Close =
        (a, b) => System.Math.Abs(a.Item1 - b.Item1) < 0.05f && System.Math.Abs(a.Item2 - b.Item2) < 0.05f;

    [Fact]
    public void AllyWithNoEnemyLeftRefundsAndFliesOff()
    {
        Play.Start("Mission 0");
        // Z at that pixel buys an ally for 15 credits (100 to 85).
        Play.Type("mouse 640 200", "key Z");
        Assert.Equal(85, Play.One<MainBaseScript>().resources);
        EnemyScript ally = Play.One<EnemyScript>();
        Play.Type("wait 1");
        // With no enemy about, the ally returns the 15 credits within a second and is gone a
        // second later.
        Assert.Equal(100, Play.One<MainBaseScript>().resources);
        Play.Type("wait 1");
        Assert.True(ally == null);
    }
}
