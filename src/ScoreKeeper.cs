/*
 * Keeps the score in a static field so it outlasts scene changes. It adds points and shows the
 * total in this object's Text, and each instance's Start sets it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreKeeper : MonoBehaviour
{

    static int score;

    public void Start()
    {
        Reset();
    }
    public void Score(int points)
    {
        print("called!");
        score += points;
        gameObject.GetComponent<Text>().text = score.ToString();
    }
    public void Reset()
    {
        score = 0;
    }
    public static int getScore()
    {
        return score;
    }

}
