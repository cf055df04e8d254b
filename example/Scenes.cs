/*
 * Builds the two scenes in code and registers each builder under the scene's name, for the engine
 * to call at the end of the frame that loads it. Game makes the UI texts, the player and an
 * inactive enemy template that holds its laser and power-up templates by reference. It also makes
 * a spawner with five slots and two shredders. Make places objects at a local position under an
 * optional parent. Prefab makes inactive objects, which get no messages and which Find skips,
 * until Instantiate makes active copies of them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, laid out in code as the editor would hold them: the names, tags and children
/// are the ones that the scripts look up. There is no art; sprites are blank.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.scenes["Game"] = Game;
        Engine.scenes["Win Screen"] = WinScreen;
    }

    public static void Game() {
        // Camera.main is the first camera found, and ViewportToWorldPoint works from its position,
        // so x and y of 0 centre the view on the origin.
        Make("Main Camera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Make("LevelManager", 0, 0).AddComponent<LevelManager>();
        GameObject score = Make("ScoreMaster", 0, 0);
        // The texts start as strings, "0" for the score and "3" for the lives, and the tests
        // compare them as text.
        score.AddComponent<Text>().text = "0";
        score.AddComponent<ScoreKeeper>();
        Make("LivesMonitor", 0, 0).AddComponent<Text>().text = "3";
        GameObject monitor = Make("Shield Monitor", 0, 0);
        monitor.AddComponent<EnergyDisplay>();
        Make("Label", 0, 0, monitor).AddComponent<Text>().text = "Shield";
        // Six bars under the Shield Monitor. In this scene these are the only Images, so a test
        // that counts enabled Images counts the lit bars.
        for (int i = 0; i < 6; i++) {
            Make("Bar", i, 0, monitor).AddComponent<Image>();
        }
        Make("Music Player", 0, 0).AddComponent<MusicPlayer>();

        // The player sits at y -4 with its muzzle 0.8 above it, and its laser prefab does 100
        // damage.
        Ship("Player", -4, 0.8f).AddComponent<PlayerShip>().laser = Laser("Player Laser", 100);

        GameObject enemy = Ship("Enemy", 0, -0.8f);
        // Deactivated so that it serves only as the template that the spawner copies: it gets no
        // Start or Update, and Find does not see it.
        enemy.SetActive(false);
        Enemy script = enemy.AddComponent<Enemy>();
        script.laser = Laser("Enemy Laser", 10);
        script.powerUps = new[] { PowerUp("Shield_Power_Up"), PowerUp("Life_PowerUp"), PowerUp("Attack_PowerUp") };
        GameObject spawner = Make("EnemySpawner", 0, 3);
        spawner.AddComponent<EnemySpawner>().enemyPrefab = enemy;
        // Five slots at x -4, -2, 0, 2 and 4, relative to the spawner at y 3.
        for (int i = -2; i <= 2; i++) {
            Make("Position", i * 2, 0, spawner).AddComponent<Position>();
        }

        // With orthographicSize 5 the view spans y -5 to 5, so these 30-wide, 2-tall boxes lie
        // just past the top and bottom edges.
        foreach (float y in new[] { 7f, -7f }) {
            GameObject shredder = Make("Shredder", 0, y);
            shredder.AddComponent<Shredder>();
            shredder.AddComponent<Collider2D>().size = new Vector3(30, 2);
        }
    }

    public static void WinScreen() {
        GameObject score = Make("Score", 0, 0);
        score.AddComponent<Text>();
        score.AddComponent<ScoreCheck>();
        Make("LevelManager", 0, 0).AddComponent<LevelManager>();
        Make("Music Player", 0, 0).AddComponent<MusicPlayer>();
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null) {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent ? parent.transform : null, false);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    /// <summary>
    /// A ship at the bottom or in a formation slot; its first child is the muzzle, then the shield.
    /// </summary>
    static GameObject Ship(string name, float y, float muzzle) {
        GameObject ship = Make(name, 0, y);
        ship.AddComponent<SpriteRenderer>();
        // When the Explode state has played for 0.5 s, the animator sends "Destroy" to the ship's
        // scripts.
        ship.AddComponent<Animator>().AddClip("Explode", 0.5f, "Destroy");
        ship.AddComponent<Collider2D>();
        Make("Muzzle", 0, muzzle, ship);
        GameObject shield = Make("Shield", 0, 0, ship);
        // The shield's alpha starts at 0, so it is unseen until a hit.
        shield.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        shield.AddComponent<Shield>();
        return ship;
    }

    static GameObject Laser(string name, int damage) {
        GameObject laser = Prefab(name);
        laser.AddComponent<Projectile>().damage = damage;
        laser.AddComponent<Rigidbody2D>();
        laser.AddComponent<Collider2D>().size = new Vector3(0.2f, 0.5f);
        // The end event is named "destroy", and Send matches method names exactly, case included.
        laser.AddComponent<Animator>().AddClip("MissileExplode", 0.2f, "destroy");
        return laser;
    }

    static GameObject PowerUp(string name) {
        GameObject powerUp = Prefab(name);
        powerUp.tag = "PowerUp";
        // Once a copy is active, its body moves it down at 2 units a second.
        powerUp.AddComponent<Rigidbody2D>().velocity = new Vector3(0, -2);
        powerUp.AddComponent<Collider2D>();
        return powerUp;
    }

    static GameObject Prefab(string name) {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }
}
