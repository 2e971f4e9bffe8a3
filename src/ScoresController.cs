/*
 * Runs the scores screen: on start it counts visits, shows a rate prompt on one particular visit,
 * and displays the current and best scores read from PlayerPrefs. Button handlers then save the
 * entered nick with the current score to the score list, open the configured page URL, or reload
 * the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Assets.Scripts.Helper;

public class ScoresController : MonoBehaviour
{
    public Text CurrentScore;
    public Text CurrentScoreShadow;
    public Text BestScore;
    public Text BestScoreShadow;
    public Text PlayerNameInput;
    string playerName;
    int currentScore;
    public GameObject InputWindow;
    public GameObject RanksWindow;
    public GameObject Loading;
    public RateMessageBox RateMessageBox;
    public string Facebook;

    public ScoreListController scoreListController;

    // Use this for initialization
    void Start()
    {
        // The counter is read before it is incremented, so with a missing key starting at 0 the
        // prompt appears on the third visit, when the counter reads 2.
        if (Settings.ScoresSceneCounter == 2)
        {
            RateMessageBox.Show();
        }
        Settings.ScoresSceneCounter++;
        // Resets time so anything scaled by Time.timeScale runs at normal speed on this screen.
        Time.timeScale = 1;
        currentScore = PlayerPrefs.GetInt("CurrentScore");
        CurrentScore.text = currentScore.ToString();
        CurrentScoreShadow.text = currentScore.ToString();
        BestScore.text = PlayerPrefs.GetInt("BestScore").ToString();
        BestScoreShadow.text = BestScore.text;
    }

    public void SaveScore()
    {
        playerName = PlayerNameInput.text;
        // The input window is replaced by the ranks window before the new record is added to the
        // list.
        InputWindow.SetActive(false);
        RanksWindow.SetActive(true);
        ScoreRecord scoreRecord = new ScoreRecord();
        scoreRecord.Nick = playerName;
        scoreRecord.Score = currentScore;
        scoreListController.AddScore(scoreRecord);
    }

    public void LoadPage()
    {
        Application.OpenURL(Facebook);
    }

    public void Restart()
    {
        Loading.SetActive(true);
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }
}
