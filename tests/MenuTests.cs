/*
 * Checks the menu scene: NewGame passing through the loading screen into Mission 0, Exit stopping
 * the main loop, planets, camera and sun moving, and the shadow manager handing each planet's
 * material the positions of the others.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void NewGameLoadsMissionThroughLoadingScreen()
    {
        Play.Start("Menu");
        // Sets the level to load and switches to the Loading scene at once, before any time
        // passes.
        Play.Type("NewGame");
        Assert.Equal("Mission 0", Global.levelName);
        Assert.Equal("Loading", Engine.scene);
        string shown = Play.Type("wait 1");
        // One second of loading prints progress at 0, 33, 66 and 99 %, then the Mission 0 header.
        Assert.StartsWith("Прогресс загрузки: 0 %.\nПрогресс загрузки: 33 %.\nПрогресс загрузки: 66 %.\nПрогресс загрузки: 99 %.\n== Mission 0", shown);
        Assert.Equal("Mission 0", Engine.scene);
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Play.Start("Menu");
        // Exit comes first on input, so the loop ends before NewGame is read and the scene stays
        // Menu.
        Console.SetIn(new StringReader("Exit\nNewGame\nwait 1\n"));
        Play.Capture(Program.Main);
        Assert.True(Engine.quit);
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void PlanetsAndCameraOrbitAndZOrCTurnTheSun()
    {
        Play.Start("Menu");
        Transform[] planets = Play.All<Planet>().Select(p => p.transform).ToArray();
        Vector3[] before = planets.Select(p => p.position).ToArray();
        Transform camera = Camera.main.transform;
        Vector3 cameraBefore = camera.position;
        Transform sun = Play.One<SceneManager>().sun;

        // Each command holds its keys for one second; the sun's yaw reads 1, then 2 with Z and C
        // held together, then 1 again after C alone.
        Play.Type("key Z 1");
        Assert.Equal(1, sun.rotation.eulerAngles.y, 2);
        Play.Type("key Z C 1");
        Assert.Equal(2, sun.rotation.eulerAngles.y, 2);
        Play.Type("key C 1");
        Assert.Equal(1, sun.rotation.eulerAngles.y, 2);

        Assert.Equal(9, planets.Length);
        for (int i = 0; i < planets.Length; i++)
        {
            Assert.True((planets[i].position - before[i]).magnitude > 0.1f);
            // Planets and camera orbit the origin: each moves more than the set amount while its
            // distance from the origin stays the same to three decimals.
            Assert.Equal(before[i].magnitude, planets[i].position.magnitude, 3);
        }
        Assert.True((camera.position - cameraBefore).magnitude > 1);
        Assert.Equal(cameraBefore.magnitude, camera.position.magnitude, 3);
    }

    [Fact]
    public void EachPlanetsMaterialHoldsTheOthersPositions()
    {
        Play.Start("Menu");
        Play.Type("wait 2");
        Planet[] planets = Play.All<Planet>();
        foreach (Planet planet in planets)
        {
            Material material = planet.GetComponent<Renderer>().material;
            Vector3[] others = planets.Where(p => p != planet).Select(p => p.transform.position).ToArray();
            Vector4[] shadows = material.GetVectorArray("_ShadowPositions");
            // Nine planets give each one 8 shadow casters, in the same order as Play.All lists the
            // others.
            Assert.Equal(8, material.GetInt("_ShadowCount"));
            for (int k = 0; k < 8; k++)
                Assert.Equal(0, (new Vector3(shadows[k].x, shadows[k].y, shadows[k].z) - others[k]).magnitude, 4);
        }
    }

    [Theory]
    [InlineData(10, 9)]
    [InlineData(11, 0)]
    public void ShadowManagerTakesAtMostTenPlanets(int count, int casters)
    {
        Play.Start("Menu");
        var shadows = new GameObject("Shadows").AddComponent<ShadowManager>();
        shadows.planet = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            shadows.planet[i] = new GameObject("Planet");
            shadows.planet[i].AddComponent<Renderer>();
            shadows.planet[i].AddComponent<Planet>();
        }
        // One frame lets the new ShadowManager fill in the materials.
        Engine.Frame();
        Assert.All(shadows.planet, p => Assert.Equal(casters, p.GetComponent<Renderer>().material.GetInt("_ShadowCount")));
    }
}
