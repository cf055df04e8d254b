/*
 * Loads a scene by name and quits the application, logging each request.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public void LoadLevel (string name) {
        Debug.Log("New Level load: " + name);
        Application.LoadLevel(name);
    }
    public void QuitRequest() {
        Debug.Log("Quit requested");
        Application.Quit();
    }

}
