/*
 * On Start, the menu stats panel writes the saved hard-mode high score into its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuStatsScreen : MonoBehaviour
{
    public Text highscoreText;
    public Text playtime;
    public Text distanceRun;
    public Text peopleBucked;
    public Text coinsCollected;

    public Text highestCombo;
    public Text cratesBroken;
    public Text woodenFenceBroken;
    public Text metalFenceBroken;
    public Text laddersBroken;

    public Text singleRunDistance;
    public Text singleRunBucked;
    public Text singleRunCoinsCollected;
    public Text singleRunTimeSurvived;


    // Use this for initialization
    void Start()
    {
        // The instance is read but not used by the current code.
        GameStatsOverall gameStatsHolder = GameStatsOverall._thisGameStats;

        // GetInt returns 0 when the key has never been saved, so a player with no saved score sees
        // 0.
        highscoreText.text = PlayerPrefs.GetInt("HighScoreHard").ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
