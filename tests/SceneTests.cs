using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SceneTests {
    public SceneTests() {
        // Each test begins in the Game scene, loaded and then stepped once, just as every later
        // scene change in these tests is followed by a step.
        Play.Scene("Game");
        Engine.Step();
    }

    [Fact]
    public void ANewGameStartsFromZero() {
        Play.Find<ScoreKeeper>("ScoreMaster").Score(300);
        Assert.Equal(300, ScoreKeeper.getScore());
        Play.Scene("Game");
        Engine.Step();
        // Reloading Game must reset the static score from 300 back to 0.
        Assert.Equal(0, ScoreKeeper.getScore());
    }

    [Fact]
    public void ShredderRemovesWhatEntersIt() {
        Projectile shot = Play.Shoot(GameObject.Find("Shredder"), 1);
        Engine.Step();
        // A destroyed Unity object converts to false, so this passes only if the shot fired into
        // the Shredder is gone after one step.
        Assert.False(shot);
    }

    [Fact]
    public void LevelManagerLoadsTheNamedSceneAndQuits() {
        Play.Find<LevelManager>("LevelManager").LoadLevel("Win Screen");
        Engine.Step();
        Assert.Equal("Win Screen", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Player"));
        Play.Find<LevelManager>("LevelManager").QuitRequest();
        // The quit flag is checked at once, with no step in between.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MusicPlayerStaysAndTheNewcomerRemovesItself() {
        MusicPlayer first = Assert.Single(Object.FindObjectsOfType<MusicPlayer>());
        Play.Scene("Win Screen");
        Engine.Step();
        // The MusicPlayer from Game must survive the load and remain the only one.
        Assert.Same(first, Assert.Single(Object.FindObjectsOfType<MusicPlayer>()));
    }

    [Fact]
    public void GizmosDrawTheFormationBoxAndEachSlot() {
        TextWriter console = Console.Out;
        StringWriter drawn = new StringWriter();
        Console.SetOut(drawn);
        Engine.DrawGizmos();
        // Console output is captured only around DrawGizmos and restored before asserting.
        Console.SetOut(console);
        Vector3 formation = GameObject.Find("EnemySpawner").transform.position;
        Assert.Contains("Gizmo wire cube at " + formation + " size (10.0, 5.0, 0.0)", drawn.ToString());
        // Splitting on the marker yields one more piece than there are matches, so five spheres
        // give six pieces.
        Assert.Equal(5, drawn.ToString().Split("Gizmo wire sphere").Length - 1);
    }
}
