/*
 * Runs an enemy ship. It takes damage from projectile triggers and fires downward shots at random
 * intervals. On death it awards score, plays its explosion animation and destroys its children.
 * The animation event then calls Destroy, which may drop a power-up before the object is removed.
 * Once dead is set, hits, the fire timer and Fire do nothing, so only the animation path remains.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    private AudioSource laserSource;
    private float timeElapsed;
    private bool dead;
    private ScoreKeeper scoreMaster;

    public int health = 10;
    public int scoreValue = 100;
    public AudioClip deathSound;
    public GameObject laser;
    public AudioClip laserFire;
    public GameObject[] powerUps;
    public float powerUpChance = 0.2f;
    public float projectileSpeed = 5.0f;
    public float shotFrequency = 0.2f;

    void Start() {
        laserSource = gameObject.AddComponent<AudioSource>();
        laserSource.clip =laserFire;
        // Needs a scene object named ScoreMaster that carries a ScoreKeeper; it is used once, when
        // health reaches zero.
        scoreMaster = GameObject.Find("ScoreMaster").GetComponent<ScoreKeeper>();
    }

	void OnTriggerEnter2D(Collider2D coll) {
        if (!dead) {
            Projectile projectile = coll.gameObject.GetComponent<Projectile>();
            if (projectile != null)
            {
                health -= projectile.getDamage();
                projectile.Hit();
                gameObject.GetComponentInChildren<Shield>().Hit();
                if (health <= 0)
                {
                    scoreMaster.Score(scoreValue);
                    AudioSource.PlayClipAtPoint(deathSound, transform.position);
                    gameObject.GetComponent<Animator>().Play("Explode");
                    dead = true;
                    foreach (Transform child in transform)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }
	}

    void Update() {
        if (!dead) {
            timeElapsed += Time.deltaTime;
            // Dividing by Random.value, which runs from 0 to 1, stretches the wait. With
            // shotFrequency 0.2, a roll of 0.5 needs more than 0.4 s and a roll of 0.1 more than 2
            // s. The roll is redone every frame.
            if (timeElapsed > shotFrequency / Random.value) {
                Fire();
                timeElapsed = 0;
            }
        }
    }

    /// <summary>
    /// Called by name from the animation event at the end of the explosion animation.
    /// </summary>
    void Destroy () {
        if (Random.value <= powerUpChance) {
            // Picks one prefab uniformly from powerUps; with powerUpChance 0.2, about one death in
            // five drops one.
            Instantiate(powerUps[Random.Range(0, powerUps.Length)], transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }

    void Fire() {
        if (!dead) {
            laserSource.Play();
            GameObject laserBeam = Instantiate(laser, transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
            // Negative y sends the shot downward.
            laserBeam.rigidbody2D.velocity = new Vector3(0, projectileSpeed * -1, 0);
        }
    }
}
