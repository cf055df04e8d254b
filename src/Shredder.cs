using UnityEngine;

// Destroys objects that hit it
// 'shredder' refers to the things it shreds
public class Shredder : MonoBehaviour {
	
    void OnTriggerEnter2D(Collider2D trigger) {
        Destroy(trigger.gameObject);
    }
}
