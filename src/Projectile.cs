using UnityEngine;

public class Projectile : MonoBehaviour {
    public int damage = 100;
    public AudioClip laserHit;

	/// <summary>
	/// Damage applied to whatever ship this hits.
	/// </summary>
	public int getDamage() {
        return damage;
    }
  
    /// <summary>
    /// Stops the shot in place while the explosion animation plays.
    /// </summary>
    public void Hit () {
        gameObject.GetComponent<Animator>().Play("MissileExplode");
        rigidbody2D.velocity = new Vector3(0, 0, 0);
        AudioSource.PlayClipAtPoint(laserHit, transform.position);
    }

    /// <summary>
    /// Called by name from the animation event when the explosion animation ends.
    /// </summary>
    void destroy() {
        Destroy(gameObject);
    }
}
