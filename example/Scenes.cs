/*
 * Builds the game's scenes in code. Register maps each scene name to a builder, which Engine.Load
 * calls after clearing the previous scene. The builders create objects with Make, add colliders
 * with Box, child placeholders with Blanks and UI text with Label, then wire the scripts' fields
 * to one another. In the mission, the shuttle, bullet and enemy are built like scene objects and
 * then taken out with Engine.Prefab, so they serve only as templates handed to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as Unity would load them: the objects that the scripts look up or are
/// given, with blank placeholders for models and art.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Loading"] = () => new GameObject("Loading").AddComponent<GameLoading>();
        Engine.scenes["Mission 0"] = Mission;
    }

    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        // The parent is set before the position, so the position given is a world position that
        // the parent's transform turns into a local one.
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent);
        made.transform.position = position;
        return made;
    }

    static void Box(GameObject owner, Vector3 size, bool isTrigger = false)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
    }

    static Vector3 Cube(float side) => new Vector3(side, side, side);

    static Transform[] Blanks(string name, int count, Transform parent)
    {
        var blanks = new Transform[count];
        for (int i = 0; i < count; i++)
            blanks[i] = Make(name + " " + i, parent.position, "Untagged", parent).transform;
        return blanks;
    }

    static Text Label(string text, Transform canvas, bool shown = true)
    {
        GameObject label = Make(text, Vector3.zero, "Untagged", canvas);
        // FindObjectsOfType does not find a hidden label, so Program.Print shows it only once
        // something activates it.
        label.SetActive(shown);
        Text ui = label.AddComponent<Text>();
        ui.text = text;
        return ui;
    }

    /// <summary>The menu's solar-system backdrop: nine planets round the sun, an orbiting camera.</summary>
    static void Menu()
    {
        new GameObject("Menu").AddComponent<MenuManager>();
        GameObject camera = Make("Main Camera", new Vector3(0, 15, -45), "MainCamera");
        // Aims the camera at the sun at the origin, tipped down by about 18 degrees, since it sits
        // 15 up and 45 back.
        camera.transform.rotation = Quaternion.LookRotation(-camera.transform.position);
        camera.AddComponent<Camera>();
        camera.AddComponent<RotatingCamera>();
        SceneManager system = new GameObject("Solar system").AddComponent<SceneManager>();
        system.sun = Make("Sun", Vector3.zero).transform;
        ShadowManager shadows = system.gameObject.AddComponent<ShadowManager>();
        shadows.planet = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Each planet hangs off its own pivot at the sun, turned 40·i degrees about y, with
            // the planet 6 + 3·i units out along the pivot's z. For example, planet 2 sits 12
            // units out at 80 degrees. This indexing needs system.planets to already hold at least
            // nine entries.
            system.planets[i] = Make("Orbit " + i, Vector3.zero).transform;
            system.planets[i].rotation = Quaternion.Euler(0, 40 * i, 0);
            GameObject planet = Make("Planet " + i, Vector3.zero, "Untagged", system.planets[i]);
            planet.transform.localPosition = new Vector3(0, 0, 6 + 3 * i);
            // Planet.Update reads its material from this Renderer every frame.
            planet.AddComponent<Renderer>();
            planet.AddComponent<Planet>();
            shadows.planet[i] = planet;
        }
    }

    /// <summary>
    /// The mission's field on the plane y = 0, seen from straight above: the main base at the origin, the
    /// ship below it, a captured base to the left and an uncaptured one to the right, enemies from +z.
    /// </summary>
    static void Mission()
    {
        GameObject mainBase = Make("Main base", Vector3.zero, "mainBase");
        MainBaseScript bank = mainBase.AddComponent<MainBaseScript>();
        Box(mainBase, Cube(4));
        GameObject ship = Make("Ship", new Vector3(0, 0, -10), "ship");
        ShipScript player = ship.AddComponent<ShipScript>();
        Box(ship, Cube(2));

        GameObject camera = Make("Main Camera", new Vector3(0, 40, -10), "MainCamera");
        // Pitched 90 degrees, the camera looks straight down from 40 units above the ship.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();
        CameraScript follow = camera.AddComponent<CameraScript>();
        follow.target = ship.transform;
        follow.autoOffset = true;
        camera.AddComponent<FpsDisplay>();

        GameObject shuttle = Make("Shuttle", Vector3.zero, "shuttle");
        shuttle.AddComponent<ShuttleScript>();
        Box(shuttle, Cube(1), true);
        // Once taken out of the scene objects, the shuttle gets no frames and no search finds it,
        // but it stays usable as the template passed to each base.
        Engine.Prefab(shuttle);
        Base(new Vector3(-15, 0, 8), true, shuttle.transform, mainBase.transform);
        Base(new Vector3(15, 0, 8), false, shuttle.transform, mainBase.transform);

        GameObject bullet = Make("Bullet", Vector3.zero);
        bulletScript shot = bullet.AddComponent<bulletScript>();
        shot.prefabs = Blanks("Bullet model", 2, bullet.transform);
        Box(bullet, Cube(0.5f), true);
        Engine.Prefab(bullet);

        GameObject enemy = Make("Enemy", Vector3.zero, "enemy");
        EnemyScript fighter = enemy.AddComponent<EnemyScript>();
        fighter.cubes = Blanks("Cube", 2, enemy.transform);
        fighter.prefabs = Blanks("Model", 6, enemy.transform);
        fighter.bulletPrefab = bullet.transform;
        Box(enemy, Cube(2));
        // The radar shares the enemy's root, and Engine.Triggers skips pairs with a common root,
        // so the radar never reports its own ship.
        GameObject radar = Make("Radar", Vector3.zero, "Untagged", enemy.transform);
        radar.AddComponent<radarScript>();
        Box(radar, new Vector3(24, 4, 24), true);
        // Prefab recurses, so the radar and the blank models leave the scene along with the enemy.
        Engine.Prefab(enemy);

        SpawnerScript spawner = Make("Spawner", new Vector3(-10, 0, 40)).AddComponent<SpawnerScript>();
        spawner.point = Make("Spawn area", new Vector3(20, 0, 10)).transform;
        spawner.target = enemy.transform;
        // Box returns nothing, so the owner is reached through the added component.
        Box(Make("Safe zone", Vector3.zero).AddComponent<killer>().gameObject, new Vector3(100, 10, 70), true);
        Box(Make("Ground", new Vector3(0, -3.5f, 0)), new Vector3(400, 1, 400));

        Transform canvas = Make("Canvas", Vector3.zero).transform;
        BattleScript battle = Make("Battle", Vector3.zero).AddComponent<BattleScript>();
        battle.allowShip = Make("Allied flagship", Vector3.zero).transform;
        battle.enemyShip = Make("Enemy flagship", Vector3.zero).transform;
        battle.allowShield = Make("Allied shield", Vector3.zero).transform;
        battle.enemyShield = Make("Enemy shield", Vector3.zero).transform;
        battle.p1 = Make("P1", Vector3.zero).transform;
        battle.p2 = Make("P2", Vector3.zero).transform;
        battle.textlabel = Label("HUD", canvas);
        battle.gameover = Label("Game over", canvas, false).transform;
        battle.gamewin = Label("You win", canvas, false).transform;
        battle.ship = player;
        battle.spwn = spawner;
        battle.mainBase = bank;

        SkillScript skills = Make("Skills", Vector3.zero).AddComponent<SkillScript>();
        skills.cursor = Make("Cursor", Vector3.zero).transform;
        skills.MBS = bank;
        skills.enemyPrefab = enemy.transform;
    }

    static void Base(Vector3 position, bool captured, Transform shuttle, Transform mainBase)
    {
        GameObject asteroid = Make("Base", position, captured ? "base" : "baseUncaptured");
        BaseScript station = asteroid.AddComponent<BaseScript>();
        station.basemodel = Make("Base model", position, "Untagged", asteroid.transform).transform;
        // The model shows only for a captured base; captured holds the same state as 1 or 0.
        station.basemodel.gameObject.SetActive(captured);
        station.captured = captured ? 1 : 0;
        station.ShuttlePrefab = shuttle;
        station.MainBase = mainBase;
        // An empty array rather than null.
        station.OutBases = new Transform[0];
        Box(asteroid, Cube(2));
    }
}
