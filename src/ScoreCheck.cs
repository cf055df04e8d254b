/*
 * Shows ScoreKeeper's static score in this object's Text at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCheck : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Text>().text = "Your Score:\n" + ScoreKeeper.getScore();
	}
}
