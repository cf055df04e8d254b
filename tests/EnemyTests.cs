/*
 * Plays the Game scene frame by frame and checks the spawner and its enemies by counting the Enemy
 * scripts that can be found. The tests assert filling of the slots, the sweep of the formation,
 * the direction of enemy fire, and damage, score and power-up drops.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests {
    [Fact]
    public void FormationFillsEverySlotSweepsWithinTheScreenAndRefillsOnceAllAreDead() {
        Play.Scene("Game");
        // Takes the player out so that its fire cannot kill the enemies while the formation is
        // being counted.
        Play.Remove("Player");
        EnemySpawner spawner = Play.Find<EnemySpawner>("EnemySpawner");
        Transform formation = spawner.transform;
        // This step starts the scripts, and one enemy is already present after it.
        Engine.Step();
        Assert.Single(Object.FindObjectsOfType<Enemy>());
        Play.Seconds(spawner.spawnDelay + 0.05f);
        Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
        // Three more spawn delays fill all five slots, one enemy in each.
        Play.Seconds(spawner.spawnDelay * 3 + 0.1f);
        foreach (Transform slot in formation) {
            Assert.Equal(1, slot.childCount);
        }

        // Half the view width less half the formation: 5 × 16/9 ≈ 8.89 minus width/2. Each extreme
        // may miss it by one frame's move.
        float bound = Camera.main.orthographicSize * Camera.main.aspect - spawner.width / 2;
        float step = spawner.speed * Time.deltaTime;
        float min = 0, max = 0;
        for (int frame = 0; frame < 300; frame++) {
            Engine.Step();
            min = Math.Min(min, formation.position.x);
            max = Math.Max(max, formation.position.x);
        }
        Assert.InRange(max, bound - step, bound + step);
        Assert.InRange(min, -bound - step, -bound + step);

        foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) {
            Object.Destroy(enemy.gameObject);
        }
        // The first step carries out the destroys at its end; the second lets the spawner see the
        // empty slots and spawn one enemy.
        Engine.Step();
        Engine.Step();
        Assert.Single(Object.FindObjectsOfType<Enemy>());
    }

    [Fact]
    public void EnemiesFireDownward() {
        Play.Scene("Game");
        Play.Seconds(1);
        Projectile[] shots = Object.FindObjectsOfType<Projectile>();
        Assert.NotEmpty(shots);
        Assert.All(shots, shot => Assert.True(shot.rigidbody2D.velocity.y < 0));
    }

    [Fact]
    public void AKilledEnemyScoresExplodesAndDropsAPowerUpWhenTheRollSucceeds() {
        Play.Scene("Game");
        Engine.Step();
        Enemy enemy = Object.FindObjectsOfType<Enemy>()[0];
        // A chance of 1 makes the drop roll certain.
        enemy.powerUpChance = 1;
        Play.Shoot(enemy.gameObject, 4);
        Engine.Step();
        // Four damage leaving 6 implies a starting health of 10, and a hit that does not kill adds
        // no score.
        Assert.Equal(6, enemy.health);
        Assert.Equal("0", Play.Find<Text>("ScoreMaster").text);

        Play.Shoot(enemy.gameObject, 6);
        Engine.Step();
        Assert.Equal(enemy.scoreValue.ToString(), Play.Find<Text>("ScoreMaster").text);
        // The dying enemy still tests true during its 0.5 s Explode clip; after 0.6 s it has been
        // destroyed and tests false.
        Assert.True(enemy);
        Play.Seconds(0.6f);
        Assert.False(enemy);
        Assert.Contains(enemy.powerUps, p => GameObject.Find(p.name + "(Clone)"));
    }
}
