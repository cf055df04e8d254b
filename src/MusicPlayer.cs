/*
 * Keeps one music player across scene loads: the first instance persists and later ones destroy
 * themselves in Start.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    static MusicPlayer instance = null;
	// Use this for initialization
	void Start ()
	{
	    if (instance != null && instance != this) {
	        Destroy(gameObject);
	        print("Duplicate music player self-destructing!");
	    } else {
	        instance = this;
            GameObject.DontDestroyOnLoad(gameObject);
	    }
	}
}
