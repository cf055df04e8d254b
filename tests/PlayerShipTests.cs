/*
 * Each test gets a fresh instance, so the constructor reloads Game for every test. It takes the
 * power-up templates from the enemy template and then removes the spawner, so no enemies or enemy
 * fire get in the way. The tests hold keys through Input.SetKey, pass time with Play.Seconds or
 * single steps, and check health, lives, lit shield bars and fire rate.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerShipTests {
    readonly GameObject player;
    readonly PlayerShip ship;
    readonly GameObject[] powerUps;

    public PlayerShipTests() {
        Play.Scene("Game");
        // Read before the spawner is removed; afterwards Find no longer sees it.
        powerUps = Play.Find<EnemySpawner>("EnemySpawner").enemyPrefab.GetComponent<Enemy>().powerUps;
        Play.Remove("EnemySpawner");
        player = GameObject.Find("Player");
        ship = player.GetComponent<PlayerShip>();
        // This one step both removes the spawner and starts the scripts.
        Engine.Step();
    }

    [Fact]
    public void ArrowKeysMoveTheShipUpToTheScreenEdges() {
        // Half the view width, 5 × 16/9 ≈ 8.89, less the ship's padding.
        float edge = Camera.main.orthographicSize * Camera.main.aspect - ship.padding;
        Input.SetKey(KeyCode.RightArrow, true);
        Play.Seconds(0.5f);
        // Starting from x 0, half a second at speed should give speed × 0.5, checked to one
        // decimal place.
        Assert.Equal(ship.speed * 0.5f, player.transform.position.x, 1);
        Play.Seconds(2);
        Assert.Equal(edge, player.transform.position.x, 3);
        Input.SetKey(KeyCode.RightArrow, false);
        Input.SetKey(KeyCode.LeftArrow, true);
        Play.Seconds(4);
        Assert.Equal(-edge, player.transform.position.x, 3);
    }

    [Fact]
    public void HoldingSpaceFiresUpwardEveryFireRateUntilReleased() {
        Input.SetKey(KeyCode.Space, true);
        // Holding Space for 4.5 fire periods is expected to give 5 shots.
        Play.Seconds(ship.fireRate * 4.5f);
        Projectile[] shots = Object.FindObjectsOfType<Projectile>();
        Assert.Equal(5, shots.Length);
        Assert.All(shots, shot => Assert.Equal(ship.projectileSpeed, shot.rigidbody2D.velocity.y));
        Input.SetKey(KeyCode.Space, false);
        Play.Seconds(ship.fireRate * 3);
        Assert.Equal(5, Object.FindObjectsOfType<Projectile>().Length);
    }

    [Fact]
    public void HitsWearTheShipDownUntilItsLastLifeEndsTheGame() {
        // Ten damage takes health from 30 to 20 and stops the shot. The flash alpha goes near 1,
        // and the bars drop to 20/30 × 6 = 4.
        Projectile shot = Play.Shoot(player, 10);
        shot.rigidbody2D.velocity = new Vector3(0, -5);
        Engine.Step();
        Assert.Equal(20, ship.health);
        Assert.Equal(0, shot.rigidbody2D.velocity.y);
        Assert.True(player.GetComponentInChildren<Shield>().gameObject.GetComponent<SpriteRenderer>().color.a > 0.9f);
        Assert.Equal(4, Play.Bars());
        Play.Seconds(0.3f);
        // By now the shot's 0.2 s MissileExplode clip has ended and the shot is gone.
        Assert.False(shot);

        // Another 20 damage empties the health. After the 0.5 s Explode clip a life is lost, 3
        // becomes 2, and the bars go out; after respawnDelay the health and bars are full again.
        Play.Shoot(player, 20);
        Play.Seconds(0.6f);
        Assert.Equal("2", Play.Find<Text>("LivesMonitor").text);
        Assert.Equal(0, Play.Bars());
        Play.Seconds(ship.respawnDelay);
        Assert.Equal(30, ship.health);
        Assert.Equal(6, Play.Bars());

        // With no lives left, the next death loads the Win Screen. One more step starts
        // ScoreCheck, which writes the score text.
        ship.lives = 0;
        Play.Shoot(player, 30);
        Play.Seconds(0.6f);
        Assert.Equal("Win Screen", Application.loadedLevelName);
        Engine.Step();
        Assert.Equal("Your Score:\n" + ScoreKeeper.getScore(), Play.Find<Text>("Score").text);
    }

    [Fact]
    public void PowerUpsRestoreHealthAddALifeAndSpeedUpFireOnceForAWhile() {
        // Ten damage first, so that the shield power-up is seen restoring health to 30.
        Play.Shoot(player, 10);
        Engine.Step();
        Play.Drop(powerUps[0], player);
        Engine.Step();
        Assert.Equal(30, ship.health);
        Assert.Equal(6, Play.Bars());
        Play.Drop(powerUps[1], player);
        Engine.Step();
        Assert.Equal("4", Play.Find<Text>("LivesMonitor").text);

        float fireRate = ship.fireRate;
        // Two attack power-ups in a row should lower the fire rate only once, and it returns after
        // the duration.
        Play.Drop(powerUps[2], player);
        Engine.Step();
        Play.Drop(powerUps[2], player);
        Engine.Step();
        Assert.Equal(fireRate - ship.fireRateSpeedUp, ship.fireRate, 4);
        Play.Seconds(ship.attackPowerUpDurration + 0.1f);
        Assert.Equal(fireRate, ship.fireRate, 4);
    }

    [Fact]
    public void ShieldFlashFadesOutAndAHitDuringTheFadeStartsItAgain() {
        Shield shield = player.GetComponentInChildren<Shield>();
        SpriteRenderer sprite = shield.gameObject.GetComponent<SpriteRenderer>();
        // A hit sets alpha to 1, and it fades to 0 over shieldTime, so it is about 0.5 halfway
        // through. A second hit resets it to 1.
        shield.Hit();
        Play.Seconds(shield.shieldTime / 2);
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
        shield.Hit();
        Assert.Equal(1, sprite.color.a);
        Play.Seconds(shield.shieldTime / 2);
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
        Play.Seconds(shield.shieldTime / 2 + 0.1f);
        Assert.Equal(0, sprite.color.a);
    }
}
