/*
 * Shows the final score from the saved data. When that score beats the stored high score, it shows
 * the previous record, then replaces it with this score and cat name and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    public Text scoreText;
    public Text highscoreText;

    // Start is called before the first frame update
    void Start()
    {
        scoreText.text = "Final Score: " + XmlManager.Instance.data.lastScore + "\nby " + XmlManager.Instance.data.catName;
        // The comparison is strictly greater, so a tie keeps the old record and hides the
        // high-score text.
        if (XmlManager.Instance.data.lastScore > XmlManager.Instance.data.highscore)
        {
            highscoreText.enabled = true;
            highscoreText.text = "New High Score!" + "\nPrevious Score: " + XmlManager.Instance.data.highscore + " by " + XmlManager.Instance.data.highscoreCat;
            XmlManager.Instance.data.highscore = XmlManager.Instance.data.lastScore;
            XmlManager.Instance.data.highscoreCat = XmlManager.Instance.data.catName;
            XmlManager.Instance.Save();
        }
        else
        {
            highscoreText.enabled = false;
        }
    }
}
