/*
 * Fades the shield sprite out over shieldTime after a hit; a new hit restores full opacity and
 * restarts the fade.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
    private SpriteRenderer spriteRender;
    private bool hit;
    private float elapsedTime;

    public float shieldTime = 1.5f;
    
    void Start() {
        spriteRender = gameObject.GetComponent<SpriteRenderer>();
    }
	public void Update() {
        if (hit) {
            elapsedTime += Time.deltaTime;
            // Alpha falls linearly from 1 to 0, so 0.75 s into a 1.5 s fade gives 0.5. Lerp clamps
            // at 0, so the check below is reached.
            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, Mathf.Lerp(1.0f, 0f, elapsedTime / shieldTime));
            if (spriteRender.color.a == 0)
            {
                elapsedTime = 0f;
                hit = false;
            }
        }
    }

    public void Hit() {
        spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, 1f);
        if (!hit) {
            hit = true;
        } else {
            elapsedTime = 0f;
        }
    }
}
