/*
 * Checks the economy and outcome of Mission 0: shuttles carrying credits from captured bases, the
 * Q, E, Z, X and C purchases, winning and losing, and the camera and HUD. Bank reads the main
 * base's credits, which start at 100 in every test because Play.Start reloads the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    static MainBaseScript Bank => Play.One<MainBaseScript>();

    [Fact]
    public void CapturedBaseShipsItsCreditsToTheMainBase()
    {
        Play.Start("Mission 0");
        BaseScript home = Play.All<BaseScript>().Single(b => b.captured == 1);
        Play.Type("wait 1");
        // By one second the home base has launched one shuttle, which has not yet paid in.
        Assert.Single(Play.All<ShuttleScript>(), s => s.mother == home.transform);
        Assert.Equal(100, Bank.resources);
        Play.Type("wait 1");
        Assert.Empty(Play.All<ShuttleScript>());
        // The shuttle has delivered 5 credits and is gone.
        Assert.Equal(105, Bank.resources);
        Play.Type("wait 2.5");
        Assert.Equal(110, Bank.resources);
        // The base started with 25, earned 10 a second for 4.5 s and shipped out 10: 25 + 45 - 10
        // = 60.
        Assert.Equal(25 + 10 * 4.5 - 10, home.resources, 0);

        Play.Type("wait 0.6");
        ShuttleScript own = Play.All<ShuttleScript>().Single();
        // A shuttle placed on its own base is not destroyed.
        own.transform.position = home.transform.position;
        Play.Type("wait 0.1");
        Assert.False(own == null);
    }

    [Fact]
    public void QSendsTenCreditsToTheShieldBattle()
    {
        Play.Start("Mission 0");
        BattleScript battle = Play.One<BattleScript>();
        // Q spends 10 credits (100 to 90), taking 10 off the enemy shield and adding 10 to the
        // player's.
        Play.Type("key Q", "wait 0.1");
        Assert.Equal(90, Bank.resources);
        Assert.Equal(90, battle.enemyShieldHP, 0);
        Assert.Equal(110, battle.allowShieldHP, 0);

        Bank.resources = 5;
        // With 5 credits Q does nothing, so the enemy shield only creeps back above 90.
        Play.Type("key Q", "wait 0.1");
        Assert.Equal(5, Bank.resources);
        Assert.InRange(battle.enemyShieldHP, 90.1f, 91);
        Assert.Contains("Credits: 5\nHitPoints: 100\nInvasion: 19 s.\nWave #0\n", Play.Type("wait 1"));
    }

    [Fact]
    public void ECapturesTheBaseUnderTheMouseFor50Credits()
    {
        Play.Start("Mission 0");
        BaseScript far = Play.All<BaseScript>().Single(b => b.captured == 0);
        Bank.resources = 40;
        // That pixel points at the uncaptured base; 40 credits are short of the 50 it costs, so
        // nothing changes.
        Play.Type("mouse 880 648", "key E");
        Assert.Equal(("baseUncaptured", 0, 40f), (far.tag, far.captured, Bank.resources));

        Bank.resources = 60;
        Play.Type("key E");
        // At 60 credits capture costs 50, leaving 10, and the base comes with 10 hp and its model
        // shown.
        Assert.Equal(("base", 1, 10f, true, 10f), (far.tag, far.captured, far.hp, far.basemodel.gameObject.activeSelf, Bank.resources));
        Play.Type("wait 0.5");
        Assert.Contains(Play.All<ShuttleScript>(), s => s.mother == far.transform);
    }

    [Fact]
    public void ZXAndCBuyAlliesAtTheCursor()
    {
        Play.Start("Mission 0");
        Play.Type("mouse 640 200", "key Z", "key X", "key C");
        // Z costs 15 and X 60, leaving 25, too little for C, so only models 3 and 4 appear.
        Assert.Equal(new[] { 3, 4 }, Play.All<EnemyScript>().Select(a => a.model));
        Assert.Equal(25, Bank.resources);

        Bank.resources = 100;
        Play.Type("key C");
        EnemyScript ally = Play.All<EnemyScript>().Last();
        Vector3 cursor = Play.One<SkillScript>().cursor.position;
        // C costs 100 and gives a model 5 ally tagged "shipNPC".
        Assert.Equal((5, "shipNPC", 0f), (ally.model, ally.tag, Bank.resources));
        // The cursor sits at y = -3 while the ally is placed under it at y = 0.
        Assert.Equal(-3, cursor.y, 3);
        Assert.Equal(0, (ally.transform.position - new Vector3(cursor.x, 0, cursor.z)).magnitude, 3);
    }

    [Fact]
    public void EnemyShieldAtZeroWinsPlayersShieldOrShipAtZeroLoses()
    {
        Play.Start("Mission 0");
        Bank.resources = 200;
        // Twelve Q presses spend 120 of the 200 credits and bring the enemy shield to zero.
        Play.Type(Enumerable.Repeat("key Q", 12).ToArray());
        Assert.Contains("\nYou win\n", Play.Type("wait 0.1"));

        Play.Start("Mission 0");
        BattleScript battle = Play.One<BattleScript>();
        Play.One<ShipScript>().hp = 0;
        string shown = Play.Type("wait 0.1");
        Assert.Contains("\nGame over\n", shown);
        // The death message is printed once only, and the player's shield ship stays active.
        Assert.Single(shown.Split('\n'), line => line == "lol you died");
        Assert.True(battle.allowShip.gameObject.activeSelf);

        Play.Start("Mission 0");
        battle = Play.One<BattleScript>();
        // Left alone for 50 seconds, the player's shield runs out and its ship is switched off.
        Assert.Contains("\nGame over\n", Play.Type("wait 50"));
        Assert.True(battle.allowShieldHP <= 0);
        Assert.False(battle.allowShip.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsTheShipAndFrameTimeIsShown()
    {
        Play.Start("Mission 0");
        Transform camera = Camera.main.transform, ship = Play.One<ShipScript>().transform;
        Vector3 offset = camera.position - ship.position;
        ship.position += new Vector3(5, 0, 3);
        string shown = Play.Type("wait 1");
        // After one second the camera holds its starting offset from the moved ship.
        Assert.Equal(0, (camera.position - ship.position - offset).magnitude, 4);
        // The last printed line is the frame time, 16.x ms at 60 fps.
        Assert.Matches(@"\n16\.\d ms \(60 fps\)\n$", shown);
    }
}
