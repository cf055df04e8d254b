/*
 * Runs the player ship. Arrow keys move it within the camera width, and holding Space fires
 * repeatedly at fireRate. Projectile triggers drain health, while power-up triggers restore
 * health, add a life or shorten the fire interval for a time. At zero health the explosion
 * animation's event calls Destroy, which either loads the end scene or spends a life and schedules
 * Reset. Firing runs through InvokeRepeating, so each fireRate change cancels the repeat and
 * restarts it if Space is held.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    private float xmin;
    private float xmax;
    private AudioSource laserSource;
    private AudioSource powerupSource;
    private bool attackBuff;
    private float attackTime;
    private bool dead;
    private EnergyDisplay energyDisplay;
    private LevelManager levelManager;

    public float speed = 5.0f;
    public float padding = 1.0f;
    public GameObject laser;
    public AudioClip laserFire;
    public AudioClip deathSound;
    public AudioClip powerupSound;
    public float projectileSpeed = 5.0f;
    public float fireRate = 0.2f;
    public float attackPowerUpDurration = 10.0f;
    public float fireRateSpeedUp = 0.1f;
    public int health = 30;
    public int lives = 3;
    public float respawnDelay = 1.5f;

    // Use this for initialization
    void Start()
    {
        float distance = transform.position.z - Camera.main.transform.position.z;
        Vector3 leftMost = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
        Vector3 rightMost = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
        // padding keeps the ship's centre that many units inside each view edge.
        xmin = leftMost.x + padding;
        xmax = rightMost.x - padding;
        laserSource = gameObject.AddComponent<AudioSource>();
        laserSource.clip = laserFire;
        powerupSource = gameObject.AddComponent<AudioSource>();
        powerupSource.clip = powerupSound;

        levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        // Needs scene objects named LevelManager and Shield Monitor; the display is updated on
        // every health change.
        energyDisplay = GameObject.Find("Shield Monitor").GetComponent<EnergyDisplay>();
    }

    void Update()
    {
        if (!dead)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                transform.position += Vector3.left * speed * Time.deltaTime;
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.position += Vector3.right * speed * Time.deltaTime;
            }

            // Limit position, ensuring that player isn't off screen
            float newX = Mathf.Clamp(transform.position.x, xmin, xmax);
            transform.position = new Vector3(newX, transform.position.y, transform.position.z);

            // Fire
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // A near-zero delay fires almost at once on press. The repeat runs until the key
                // is released, the ship dies, or the fire rate changes.
                InvokeRepeating("Fire", 0.000001f, fireRate);
            }

            if (Input.GetKeyUp(KeyCode.Space))
            {
                CancelInvoke("Fire");
            }

            // Remove power ups
            if (attackBuff) {
                attackTime += Time.deltaTime;
                // attackTime only advances while alive, so the buff lasts attackPowerUpDurration
                // seconds of live play.
                if (attackTime >= attackPowerUpDurration) {
                    ResetFireRate();
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (!dead) {
            // Check if the object it has to hit something is a Projectile. If yes, apply the damage, otherwise, do nothing
            Projectile projectile = coll.gameObject.GetComponent<Projectile>();
            if (projectile != null) {
                health -= projectile.getDamage();
                projectile.Hit();
                gameObject.GetComponentInChildren<Shield>().Hit();
                // Updated before the death check so the bars also show a health of zero or below.
                energyDisplay.UpdateShield(health);
                if (health <= 0) {
                    AudioSource.PlayClipAtPoint(deathSound, transform.position);
                    gameObject.GetComponent<Animator>().Play("Explode");
                    // Stops the held-fire repeat; Fire also checks dead, but cancelling stops it
                    // from being invoked until respawn.
                    CancelInvoke("Fire");
                    dead = true;
                    foreach (Transform child in transform) {
                        // Only children with a SpriteRenderer are hidden; Reset re-enables the
                        // same set.
                        if (child.gameObject.GetComponent<SpriteRenderer>() != null)
                        {
                            child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }

            if (coll.gameObject.tag == "PowerUp") {
                // Power-ups are matched by instance name, which is the prefab name plus the
                // (Clone) suffix that Instantiate adds. A PowerUp-tagged object with any other
                // name is left in place.
                switch (coll.gameObject.name) {
                    case "Shield_Power_Up(Clone)":
                        powerupSource.Play();
                        // Restores 30, the same value Reset uses, rather than the health field's
                        // inspector value.
                        health = 30;
                        energyDisplay.UpdateShield(health);
                        Destroy(coll.gameObject);
                        break;
                    case "Life_PowerUp(Clone)":
                        powerupSource.Play();
                        lives += 1;
                        GameObject.Find("LivesMonitor").GetComponent<UnityEngine.UI.Text>().text = lives.ToString();
                        Destroy(coll.gameObject);
                        break;
                    case "Attack_PowerUp(Clone)":
                        powerupSource.Play();
                        if (!attackBuff) {
                            // With the defaults, 0.2 minus 0.1 gives a 0.1 s interval. The repeat
                            // is restarted below because a running InvokeRepeating keeps its
                            // original interval.
                            fireRate -= fireRateSpeedUp;
                            attackBuff = true;
                            CancelInvoke("Fire");
                            if (Input.GetKey(KeyCode.Space))
                            {
                                InvokeRepeating("Fire", 0.000001f, fireRate);
                            }
                        } else {
                            // If they got another one, just reset, as fire rate is already buffed
                            attackTime = 0;
                        }
                        Destroy(coll.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Called by name from the animation event at the end of the explosion animation.
    /// </summary>
    void Destroy() {
        // Kill and respawn these lads
        if(lives <= 0)
        {
            Destroy(gameObject);
            // Lives are checked before they are spent, so a ship that starts with 3 lives can be
            // destroyed four times before the end scene loads.
            levelManager.LoadLevel("Win Screen");
        }
        else
        {
            lives--;
            GameObject.Find("LivesMonitor").GetComponent<UnityEngine.UI.Text>().text = lives.ToString();
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // Reset runs by name after respawnDelay, 1.5 s by default.
            Invoke("Reset", respawnDelay);
        }
    }

    void Reset() {
        // Respawns at a fixed point; Update clamps x afterwards.
        transform.position = new Vector3(0f, -4f, 0f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        foreach (Transform child in transform)
        {
            if (child.gameObject.GetComponent<SpriteRenderer>() != null) {
                child.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        health = 30;
        dead = false;
        energyDisplay.UpdateShield(health);
        gameObject.GetComponent<Animator>().Play("Idle");
        // Ends an active attack buff so fireRate returns to its base value.
        if (attackBuff) {
            ResetFireRate();
        }
    }

    void ResetFireRate() {
        // Undoes the subtraction made when the buff was taken. It is called only while attackBuff
        // is true, so fireRate does not drift.
        fireRate += fireRateSpeedUp;
        attackBuff = false;
        attackTime = 0;
        CancelInvoke("Fire");
        if (Input.GetKey(KeyCode.Space))
        {
            InvokeRepeating("Fire", 0.000001f, fireRate);
        }
    }

    void Fire()
    {
        if (!dead) {
            laserSource.Play();
            GameObject laserBeam = Instantiate(laser, transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
            // Positive y sends the shot upward from the first child's position.
            laserBeam.rigidbody2D.velocity = new Vector3(0, projectileSpeed, 0);
        }
    }
}
