/*
 * Shows shield health as up to six UI image bars, taken from the children after the first.
 */
using UnityEngine;

public class EnergyDisplay : MonoBehaviour {
    private GameObject[] shieldBars;
	// Use this for initialization
	void Start () {
        shieldBars = new GameObject[6];
        for (int i = 1; i != transform.childCount; i++) {
            shieldBars[i-1] = transform.GetChild(i).gameObject;

        }
	}
	
	public void UpdateShield (int health) {
        // Each bar stands for 5 points, using integer division. Health 23 gives 4, so bars 0 to 3
        // show and bars 4 and 5 hide; health 30 shows all six.
        int rounded = health / 5;
        for (int i = 0; i < 6; i++) {
            if (i + 1  > rounded) {
                shieldBars[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
            } else {
                shieldBars[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
            }
        }
    }
}
