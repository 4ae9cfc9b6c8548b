/*
 * Runs the end-of-run results screen. When enabled, it resets the per-run record flags, shows the
 * stored best score and pre-run XP, records distance totals, checks the other records and shows a
 * tutorial tip. After a 0.5 s delay, parallel coroutines count distance, coins, people hit, combo
 * and score up from zero, frame by frame. A further 0.1 s later, the XP and score bars animate,
 * and a beaten best score is stored and posted before the global position is requested. The
 * navigation buttons reset time scale and load the Title scene, leaving PlayerPrefs flags that
 * choose where it opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PostGameStatsScreen : MonoBehaviour
{
    /// <summary>
    /// Shows the stored best score (MeshVertexData), not this run's score.
    /// </summary>
    public Text totalScoreHigh;
    public Text coinsEarned;
    public Text distanceRun;
    public Text maxCombo;
    public Text currentLevelText;
    public Text xpText;
    public Text mansBuckedCountText;
    public Text highscoreText;
    public Text totalScoreCurrent;
    /// <summary>
    /// Set at once to this run's final score; its parent's YOURSCORE label is relabelled when
    /// modeish is 0.
    /// </summary>
    public Text largeUserScore;
    public Text blackBarShopText;
    public Text highscoreSmall;
    public Text globalPosition;
    /// <summary>
    /// PickRandomSpot reads the local positions of leftTop, rightTop and center.
    /// </summary>
    public Transform center;
    public Transform leftTop;
    public Transform leftBottom;
    public Transform rightTop;
    public Transform rightBottom;
    private GameObject instantiatedSprite;
    public GameObject spriteParent;
    public GameObject newHighScore;
    public GameObject comboHigh;
    public GameObject buckedHigh;
    public GameObject travelledHigh;
    public GameObject coinsHigh;
    /// <summary>
    /// Prefabs indexed by the integer value of a TypesOfMans entry, so their order must follow that
    /// enum.
    /// </summary>
    public GameObject[] sprites;
    public Image xpBar;
    public Image highScoreBar;
    public XP xPScript;
    /// <summary>
    /// Reset in every OnEnable and set by CheckForHHighAllStats; the bucked and combo flags decide
    /// whether their badges appear once those counters finish.
    /// </summary>
    private bool newHighComboBool;
    private bool newHighScoreBool;
    private bool newHighBuckedBool;
    private bool newHighTravelledBool;
    private bool newHighCoinsBool;
    public Image scoreGraphic;
    public AudioClip pointsEarned;
    public AudioSource thisAudioSource;
    public GameObject coinsUIMaster;
    public GameObject pointsUIMaster;

    public Button doubleCoinsButton;


    /// <summary>
    /// PlayerPrefs key under which StartAnimation writes 4096 after a new best score, read back by
    /// HighScoreNotUploaded.
    /// </summary>
    protected internal static string HighedUpTyme = "I/I|TQ||£)73";
    /// <summary>
    /// Stores three times the assigned value and returns the stored value divided by three, so
    /// setting 1000 keeps 3000 and reads back 1000.
    /// </summary>
    private int meshVertexData; public int MeshVertexData { get { return meshVertexData / 3; } set { meshVertexData = value * 3; } }
    /// <summary>
    /// True only when the key exists and holds exactly 4096; a missing key or any other value gives
    /// false.
    /// </summary>
    protected internal static bool HighScoreNotUploaded
    {
        get
        {
            if (PlayerPrefs.HasKey(HighedUpTyme))
            {
                if (PlayerPrefs.GetInt(HighedUpTyme) == 4096)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }

    public GameObject removeAdsButton;
    /// <summary>
    /// Points to whichever instance was enabled most recently.
    /// </summary>
    public static PostGameStatsScreen _thisPostGameStasScreen;

    /// <summary>
    /// Every navigation method calls this before leaving, so the next scene starts at normal time
    /// scale.
    /// </summary>
    private void SloMoBugFix()
    {
        if (Time.timeScale != 1f)
            Time.timeScale = 1f;
    }

    public void Retry()
    {
        References.soundHandler.PlayClickSound();

        SloMoBugFix();
        // Retry goes through the cached load transition rather than loading a scene directly.
        LoadTransition.gameplayLoadTransitionCache.ReloadMain();
    }

    public void Home()
    {
        References.soundHandler.PlayClickSound();
        SloMoBugFix();
        // Restores the run speed before returning to the title scene.
        AreaMovement.speed = AreaMovement.OriginalSpeed;
        SaveLoadedLevel.UpdateCurrentScene(1);
        Application.LoadLevel("Title");
    }

    public void Shop()
    {
        SloMoBugFix();
        // Leaves GoToShop set to 1 in PlayerPrefs before loading Title.
        PlayerPrefs.SetInt("GoToShop", 1);
        SaveLoadedLevel.UpdateCurrentScene(1);
        Application.LoadLevel("Title");
    }

    public void ShopRemoveAds()
    {
        print("Yup 2");
        // Same path as Shop, but no PlayerPrefs flag is written.
        SloMoBugFix();
        SaveLoadedLevel.UpdateCurrentScene(1);
        Application.LoadLevel("Title");
    }

    public void Leaderboard()
    {
        References.soundHandler.PlayClickSound();
        SloMoBugFix();
        SaveLoadedLevel.UpdateCurrentScene(1);
        PlayerPrefs.SetInt("GoToLeaderboard", 1);
        Application.LoadLevel("Title");
    }

    private void UpdateHighScoreUIText()
    {
        highscoreText.text = UICurryGoat.FinalScore();
        newHighScore.SetActive(true);
    }

    /// <summary>
    /// Bank total minus this run's coins, i.e. the balance before the run: 500 held and 120
    /// collected shows "$380". The trailing 0 in the format keeps zero visible as "0".
    /// </summary>
    public void UpdateBankCoinsAmount()
    {
        blackBarShopText.text = "$" + (GameStatsOverall._thisGameStats.SpoolReturnType - (UICurryGoat.coinsCollected)).ToString("###,###,###,##0");
    }

    void OnEnable()
    {
        _thisPostGameStasScreen = this;
        MeshVertexData = References.meshVertexData;
        // With rkgitti at 0, the ad handler checks for an interstitial and hides the banner; any
        // other value hides the remove-ads button instead.
        if (References.rkgitti == 0)
        {
            AdHandler._thisAdHandler.CheckIfAdShouldPlay();
            AdHandler._thisAdHandler.HideBannerAd();
        }
        else
        {
            removeAdsButton.SetActive(false);
        }
        totalScoreHigh.text = MeshVertexData.ToString("###,###,###,##0");

        blackBarShopText.text = "$" + (GameStatsOverall._thisGameStats.SpoolReturnType - (UICurryGoat.coinsCollected)).ToString("###,###,###,##0");

        newHighComboBool = false;
        newHighScoreBool = false;
        newHighBuckedBool = false;
        newHighTravelledBool = false;
        newHighCoinsBool = false;

        coinsUIMaster.SetActive(false);
        pointsUIMaster.SetActive(false);

        firstLoop = true;

        // DrawFinalStats waits 0.5 s, so SaveStats below has already set the record flags that the
        // counters read.
        DrawInitialStats();
        CheckIfHighestSingleRunDistance();

        StartCoroutine(DrawFinalStats(0.5f));

        // With watch equal to 1, the techWatch object is hidden.
        if (References.watch == 1)
        {
            References.gameLogic.GetComponent<References>().techWatch.SetActive(false);
        }

        SaveStats();
        ShowTip();
    }

    /// <summary>
    /// Tip counter kept in PlayerPrefs; missing keys are first created as 0, and a stored -1
    /// disables tips for good. Each call adds one. Once past 8, the shop tip shows if unseen, else
    /// the leaderboard tip, and the counter resets to 0. With both seen, it keeps counting and
    /// wraps to 0 past 15. For example, a stored 8 becomes 9 and shows the shop tip if unseen, then
    /// 0 is stored.
    /// </summary>
    private void ShowTip()
    {
        if (!PlayerPrefs.HasKey("TutorialTipCounter"))
        {
            PlayerPrefs.SetInt("TutorialTipCounter", 0);
            PlayerPrefs.SetInt("TutorialShopSeen", 0);
            PlayerPrefs.SetInt("TutorialLeaderboardSeen", 0);
            PlayerPrefs.Save();
        }
        var tipCounter = PlayerPrefs.GetInt("TutorialTipCounter");
        var shopSeen = PlayerPrefs.GetInt("TutorialShopSeen") != 0;
        var leaderboardSeen = PlayerPrefs.GetInt("TutorialLeaderboardSeen") != 0;
        if (tipCounter == -1)
        {
            return;
        }
        tipCounter = tipCounter + 1;
        if (tipCounter > 8)
        {
            if (!shopSeen)
            {
                MessageBoxPlayer.ShowShopTip();
                tipCounter = 0;
                PlayerPrefs.SetInt("TutorialTipCounter", tipCounter);
                PlayerPrefs.Save();
                return;
            }
            else if (!leaderboardSeen)
            {
                MessageBoxPlayer.ShowLeaderboardTip();
                tipCounter = 0;
                PlayerPrefs.SetInt("TutorialTipCounter", tipCounter);
                PlayerPrefs.Save();
                return;
            }
        }
        if (tipCounter > 15)
        {
            tipCounter = 0;
        }
        PlayerPrefs.SetInt("TutorialTipCounter", tipCounter);
        PlayerPrefs.Save();
    }

    void CheckForHHighAllStats()
    {
        // Coin and bucked records are judged by GameStatsOverall; the combo record needs a count
        // strictly above References.hCombo.
        if (GameStatsOverall._thisGameStats.CheckBestSingleCoinsEarned(UICurryGoat.coinsCollected))
        {
            newHighCoinsBool = true;
        }
        if (GameStatsOverall._thisGameStats.CheckNewSinglePeopleBucked(MansSpawner._thisMansSpawner.TotalPeopleHit()))
        {
            newHighBuckedBool = true;
        }
        if (UICurryGoat.highestComboCount > References.hCombo)
        {
            newHighComboBool = true;
        }
    }

    /// <summary>
    /// Shows level and XP as they stood before this run's XP is applied in AnimateXPBar. The all-#
    /// format renders 0 as an empty string.
    /// </summary>
    void DrawInitialStats()
    {
        currentLevelText.text = "Level " + xPScript._Level;
        xpText.text = xPScript._XP.ToString("###,###,###,###") + " / " + xPScript._NextLevel().ToString("###,###,###,###");
        xpBar.fillAmount = xPScript.XPBarFillAmount();
    }

    /// <summary>
    /// Random.Range on ints excludes the maximum, so values 0 to 9 are drawn. Values 5 and 6 both
    /// give CLINTON_BLACK, so it comes up twice as often as the rest.
    /// </summary>
    TypeOfMans.TypesOfMans TESTING()
    {
        var tempMans = TypeOfMans.TypesOfMans.SONNY_HOLIDAY;
        switch (Random.Range(0, 10))
        {
            case 0:
                tempMans = TypeOfMans.TypesOfMans.B_BANTON;
                break;
            case 1:
                tempMans = TypeOfMans.TypesOfMans.BARRINGTON;
                break;
            case 2:
                tempMans = TypeOfMans.TypesOfMans.BIGGA_D;
                break;
            case 3:
                tempMans = TypeOfMans.TypesOfMans.BRIAN_SANDAL;
                break;
            case 4:
                tempMans = TypeOfMans.TypesOfMans.CHEF_DIXON;
                break;
            case 5:
                tempMans = TypeOfMans.TypesOfMans.CLINTON_BLACK;
                break;
            case 6:
                tempMans = TypeOfMans.TypesOfMans.CLINTON_BLACK;
                break;
            case 7:
                tempMans = TypeOfMans.TypesOfMans.CURTIS_MILLER;
                break;
            case 8:
                tempMans = TypeOfMans.TypesOfMans.DAVINA_BROWN;
                break;
            case 9:
                tempMans = TypeOfMans.TypesOfMans.DEXTER_ARMSTRONG;
                break;

            default:
                break;
        }
        return tempMans;
    }

    /// <summary>
    /// Adds one per frame up to mansHitCount from PopulateHitMansArea, so its length depends on
    /// frame rate. With zero hits the text is left untouched, and the badge shows only after
    /// counting.
    /// </summary>
    IEnumerator AnimateFinalStatsBucks()
    {
        int buckedShown = 0;
        while (buckedShown < mansHitCount)
        {
            buckedShown += 1;
            mansBuckedCountText.text = buckedShown.ToString("###,###,###,###");
            yield return null;
        }
        if(newHighBuckedBool)
            buckedHigh.SetActive(true);
    }

    IEnumerator AnimateFinalStatsCoins()
    {
        // Starts the bank display at the pre-run balance, so it ends at that balance plus the
        // coins shown.
        int blackBarShopInt = GameStatsOverall._thisGameStats.SpoolReturnType - (UICurryGoat.coinsCollected);
        int originalTotalMoney = blackBarShopInt;
        blackBarShopText.text = "$" + blackBarShopInt.ToString("###,###,###,##0");

        int moneyEarned = int.Parse(UICurryGoat.FinalCoins());
        // Doubled when praIkz returns true; the bank display then also rises by the doubled
        // amount.
        moneyEarned = GameStatsOverall._thisGameStats.praIkz() ? moneyEarned *2 : moneyEarned;
        float coinsShown = 0;
        float floatMoneyEarned = moneyEarned;
        while (coinsShown < floatMoneyEarned)
        {
            // Moves 66 coins per second and lands exactly on the target, so 132 coins take about 2
            // s and the loop ends.
            coinsShown = Mathf.MoveTowards(coinsShown, floatMoneyEarned, Time.deltaTime * 66f);
            coinsEarned.text = coinsShown.ToString("f0");
            blackBarShopInt = originalTotalMoney + (int)coinsShown;
            blackBarShopText.text = "$" + blackBarShopInt.ToString("###,###,###,##0");
            yield return null;
        }
    }

    /// <summary>
    /// Same one-per-frame count as the bucked counter, prefixed with "x".
    /// </summary>
    IEnumerator AnimateFinalStatsCombo()
    {
        int comboShown = 0;
        while (comboShown < UICurryGoat.highestComboCount)
        {
            comboShown += 1;
            maxCombo.text = "x" + comboShown.ToString("###,###,###,###");
            yield return null;
        }
        if (newHighComboBool)
        {
            comboHigh.SetActive(true);
        }
    }

    void CheckIfHighestSingleRunDistance()
    {
        // A new best distance is written and its badge shown straight away, not after the distance
        // animation.
        if (int.Parse(UICurryGoat.FinalDistance()) > References.bsRun)
        {
            PlayerPrefs.SetInt("BestSingleRun", int.Parse(UICurryGoat.FinalDistance()));
            travelledHigh.SetActive(true);
        }

        // The run distance is added to the lifetime total on every run, record or not.
        PlayerPrefs.SetInt("TotalDistanceRun", References.tdRun + int.Parse(UICurryGoat.FinalDistance()));
    }

    IEnumerator AnimateFinalStatsDistance()
    {
        float distanceShown = 0;
        float tempDistance = float.Parse(UICurryGoat.FinalDistance());
        // Rate is half the distance per second, so the count takes about 2 s at any size: 300 m
        // moves at 150 m per second. A distance of 0 skips the loop.
        float tempTime = tempDistance / 2;
        while (distanceShown < tempDistance)
        {
            distanceShown = Mathf.MoveTowards(distanceShown, tempDistance, Time.deltaTime * tempTime);
            distanceRun.text = distanceShown.ToString("f0") + "m";
            yield return null;
        }
    }

    /// <summary>
    /// Waits a frame end, then counts up over about 2 s using the same half-per-second rate. A
    /// position of 0 or less skips the loop, and the value is shown unformatted.
    /// </summary>
    protected internal IEnumerator AnimateFinalStatsGlobalPosition(int position)
    {
        yield return new WaitForEndOfFrame();

        float positionShown = 0;

        float tempglobalPosition = (float)position;

        float tempTime = tempglobalPosition / 2;

        while (positionShown < tempglobalPosition)
        {
            positionShown = Mathf.MoveTowards(positionShown, tempglobalPosition, Time.deltaTime * tempTime);

            globalPosition.text = positionShown.ToString();
            yield return null;
        }
    }

    IEnumerator AnimateFinalStatsFinalScore()
    {
        float scoreShown = 0;
        float tempFinalScore = float.Parse(UICurryGoat.FinalScore());
        // Rate of score/1.5 per second makes the count last about 1.5 s; the points sound is
        // triggered once per frame throughout.
        float tempTimeToDivideBy = tempFinalScore / 1.5f;
        // The stored best from OnEnable, used as the reference for choosing the verdict graphic.
        float tempOldHighScore = MeshVertexData;

        largeUserScore.text = tempFinalScore.ToString("###,###,###,###");

        while (scoreShown < tempFinalScore)
        {

            scoreShown = Mathf.MoveTowards(scoreShown, tempFinalScore, Time.deltaTime * tempTimeToDivideBy);
            totalScoreCurrent.text = scoreShown.ToString("f0");

            thisAudioSource.PlayOneShot(pointsEarned);

            yield return null;
        }
        // Loads the verdict sprite from Resources by the returned path, then makes it visible at
        // its native size.
        scoreGraphic.sprite = Resources.Load<Sprite>(FetchAppropriateGraphicForScoreAchieved(scoreShown, tempOldHighScore));
        scoreGraphic.color = Color.white;

        scoreGraphic.SetNativeSize();
    }

    /// <summary>
    /// Chooses a table by this score's ratio to the previous best, taking a random entry from it:
    /// 4600 against 5000 is 0.92, which picks graphic9099. With a best of 0, a positive score gives
    /// Infinity and takes the top table, while 0/0 gives NaN, fails every test and falls to
    /// graphic05.
    /// </summary>
    string FetchAppropriateGraphicForScoreAchieved(float currentScore, float highScore)
    {
        string returnGraphic = string.Empty;
        float percentageAtm = currentScore / highScore;
        if (percentageAtm > 1)
        {
            returnGraphic = graphic100pp[Random.Range(0, graphic100pp.Length)];
        }
        else if (percentageAtm > 0.91f)
        {
            returnGraphic = graphic9099[Random.Range(0, graphic9099.Length)];
        }
        else if (percentageAtm > 0.61f)
        {
            returnGraphic = graphic6090[Random.Range(0, graphic6090.Length)];
        }
        else if (percentageAtm > 0.31f)
        {
            returnGraphic = graphic3060[Random.Range(0, graphic3060.Length)];
        }
        else if (percentageAtm > 0.06f)
        {
            returnGraphic = graphic630[Random.Range(0, graphic630.Length)];
        }
        else
        {
            returnGraphic = graphic05[Random.Range(0, graphic05.Length)];
        }
        return returnGraphic;
    }

    /// <summary>
    /// Record checks run here, before the delayed counters need their flags.
    /// </summary>
    void SaveStats()
    {
        CheckForHHighAllStats();
        GameStatsOverall._thisGameStats.PrintStats();
    }

    IEnumerator DrawFinalStats(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(AnimateFinalStatsDistance());
        // When modeish is 0, the score caption is changed to read X2.
        if (References.modeish == 0) { largeUserScore.transform.parent.transform.FindChild("YOURSCORE").GetComponent<Text>().text = "YOUR SCORE X2"; }

        // All counters start together and run in parallel.
        StartCoroutine(AnimateFinalStatsCoins());
        StartCoroutine(AnimateFinalStatsBucks());
        StartCoroutine(AnimateFinalStatsCombo());
        StartCoroutine(AnimateFinalStatsFinalScore());

        currentLevelText.text = "Level " + xPScript._Level;
        StartCoroutine(StartAnimation(.1f));
    }
    /// <summary>
    /// Compares this run's score with the best loaded in OnEnable. A higher score is stored through
    /// the encryption helper under "HighScoreHard", marked pending upload with 4096 and posted. The
    /// global position is requested either way.
    /// </summary>
    IEnumerator StartAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(AnimateXPBar());
        StartCoroutine(AnimateScoreBar());

        if (float.Parse(UICurryGoat.FinalScore()) > MeshVertexData)
        {
            EncryptionTelsavan._thisEncryption.EncryptThisDataInt("HighScoreHard", int.Parse(UICurryGoat.FinalScore()));
            PlayerPrefs.SetInt(HighedUpTyme, 4096);

            OnlineStatic.instance.InGame_PostScore();
        }
        OnlineStatic.instance.InGame_GetGlobalPosition();
    }

    /// <summary>
    /// Starts the cooldown by name so StopDrizzableCoroutine can stop it; Unity's string overload
    /// of StopCoroutine only stops coroutines started by string.
    /// </summary>
    public void DoubleCoinsForAdWatched()
    {
        References.soundHandler.PlayClickSound();
        AdHandler._thisAdHandler.ShowAdRewarded();
        StartCoroutine("DrizzableDoubleCoinsFor5Seconds");
    }

    /// <summary>
    /// Blocks repeat presses for 5 scaled seconds.
    /// </summary>
    public IEnumerator DrizzableDoubleCoinsFor5Seconds()
    {
        doubleCoinsButton.interactable = false;
        yield return new WaitForSeconds(5);
        doubleCoinsButton.interactable = true;
    }

    /// <summary>
    /// Stopping skips the re-enable step, so the button stays non-interactable until enabled
    /// elsewhere.
    /// </summary>
    public void StopDrizzableCoroutine()
    {
        StopCoroutine("DrizzableDoubleCoinsFor5Seconds");
    }

    /// <summary>
    /// Fills over about 2 s as score divided by References.meshVertexData; fillAmount is clamped to
    /// 1 once the best is passed. It writes totalScoreCurrent alongside
    /// AnimateFinalStatsFinalScore, with a different format.
    /// </summary>
    IEnumerator AnimateScoreBar()
    {
        totalScoreCurrent.text = "0";
        float currentScoreFillRate = 0;
        float thisGameScore = float.Parse(UICurryGoat.FinalScore());
        float highScoreTemp = References.meshVertexData;
        float tempTime = thisGameScore / 2;
        highScoreBar.fillAmount = 0;
        while (currentScoreFillRate < thisGameScore)
        {
            currentScoreFillRate = Mathf.MoveTowards(currentScoreFillRate, thisGameScore, Time.deltaTime * tempTime);
            totalScoreCurrent.text = currentScoreFillRate.ToString("###,###,###,###");
            highScoreBar.fillAmount = currentScoreFillRate / highScoreTemp;
            yield return null;
        }
        // A beaten best turns the small best-score label into "OLD HIGH SCORE".
        if (thisGameScore > highScoreTemp)
        {
            highscoreSmall.text = "OLD HIGH SCORE";
        }
    }

    /// <summary>
    /// Reads level and threshold before ComputationateXPEndOfGayme applies the run's XP, then
    /// drains XPEarned over about 1.5 s into CurrentXP.
    /// </summary>
    IEnumerator AnimateXPBar()
    {
        int tempCurrentLevel = xPScript._Level;
        int tempMaxLevelXP = xPScript._NextLevel();
        xPScript.ComputationateXPEndOfGayme();
        var tempDicionary = xPScript.AnimationValues();
        float tempXPEarned = tempDicionary["XPEarned"];
        float tempTime = tempXPEarned / 1.5f;
        float tempCurrentXP = tempDicionary["CurrentXP"];

        float tempFillRate = 0;
        float tempDifference = 0;

        while (tempXPEarned > 0)
        {
            tempDifference = tempXPEarned;
            tempXPEarned = Mathf.MoveTowards(tempXPEarned, 0, Time.deltaTime * tempTime);
            tempCurrentXP += (tempDifference - tempXPEarned);
            tempDifference = tempXPEarned;
            // Within 1 of the threshold, the shown level goes up, a fresh threshold comes from
            // _NextLevel and XP restarts at 0. With 900 of 1000 and 300 earned, the level rises
            // near 999 and the remaining earned XP fills the new level.
            if (tempCurrentXP >= tempMaxLevelXP - 1)
            {
                tempCurrentLevel += 1;
                tempMaxLevelXP = xPScript._NextLevel();
                tempCurrentXP = 0;
                tempFillRate = 0;
            }
            xpText.text = tempCurrentXP.ToString("###,###,###,###") + "  /  " + tempMaxLevelXP.ToString("###,###,###,###");
            tempFillRate = (tempCurrentXP) / tempMaxLevelXP;
            xpBar.fillAmount = tempFillRate;
            currentLevelText.text = "Level " + tempCurrentLevel.ToString("###,##0");
            yield return null;
        }
    }

    /// <summary>
    /// X falls between leftTop and rightTop divided by 1.5, and y within 10 of center. Z is set to
    /// center.y minus y, so lower spots get larger z.
    /// </summary>
    Vector3 PickRandomSpot(int offsetNumber)
    {
        Vector3 tempVector = new Vector3(Random.Range(leftTop.transform.localPosition.x / 1.5f, rightTop.transform.localPosition.x / 1.5f), Random.Range(center.transform.localPosition.y - 10, center.transform.localPosition.y + 10), 0);
        tempVector.z = (center.transform.localPosition.y - tempVector.y);
        return tempVector;
    }

    int mansHitCount;
    float distanceToSpawn = 40;
    Vector3 spawnOffsetAmount = Vector3.zero;

    /// <summary>
    /// Records the hit count for the bucked counter and spawns one prefab per hit type. Each is
    /// parented without keeping its world position, then placed at center. Each gets a
    /// PostGameSpriteAI with a random target and a layer offset rising 0.1 per sprite, so the third
    /// gets 0.2.
    /// </summary>
    public void PopulateHitMansArea(List<TypeOfMans.TypesOfMans> _hitMans)
    {
        mansHitCount = _hitMans.Count;
        float layerOffset = 0;
        for (int i = 0; i < _hitMans.Count; i++)
        {
            instantiatedSprite = Instantiate(sprites[(int)_hitMans[i]], PickRandomSpot(i), Quaternion.identity) as GameObject;
            instantiatedSprite.transform.SetParent(spriteParent.transform, false);
            instantiatedSprite.transform.position = center.transform.position;
            PostGameSpriteAI tempScript = instantiatedSprite.AddComponent<PostGameSpriteAI>();
            tempScript.Initialiser(layerOffset, PickRandomSpot(i));
            layerOffset += 0.1f;
        }
    }

    bool firstLoop = true;

    /// <summary>
    /// Resources paths for the verdict graphic tables; repeated entries, as in graphic100pp, are
    /// picked more often.
    /// </summary>
    string[] graphic05 = new string[]
    {
            "Robin post game words/fix up 0-20",
            "Robin post game words/Wasteman 0-20",
            "Robin post game words/0-5 BILLY WOULDNT BE HAPPY-01",
            "Robin post game words/0-5 BLOUSE AND SKIRT-01",
            "Robin post game words/0-5 BUN DAT, TRY AGAIN-01",
            "Robin post game words/0-5 BWOY YUH FLOPPIN-01",
            "Robin post game words/0-5 FIX UP & TRY AGAIN-01",
            "Robin post game words/0-5 LIKKLE BWOY SCORE-01",
            "Robin post game words/0-5 WH'APPEN TO YUH_-01",
            "Robin post game words/0-5 WHAT A WALLAD-01",
            "Robin post game words/0-5 YUH GETTING ME VEX-01",
            "Robin post game words/0-5 YUH TOO WHATLESS-01"
    };
    string[] graphic630 = new string[]
    {
               "Robin post game words/Not this time 20-50",
            "Robin post game words/6-30 COME ON TRY AGAIN-01",
            "Robin post game words/6-30 DIS CYAAN RUN-01",
            "Robin post game words/6-30 DODGE DA CRATES DEM-01",
            "Robin post game words/6-30 DUST YUH SELF OFF-01",
            "Robin post game words/6-30 MOVE FROM DA BOXES-01",
            "Robin post game words/6-30 NEXT TIME MAYBE-01",
            "Robin post game words/6-30 NOT TOO BAD-01",
            "Robin post game words/6-30 PICK UP DA PACE-01",
            "Robin post game words/6-30 SMALL TING SCORE-01",
            "Robin post game words/6-30 YUH THINK THIS IS GOOD-01"
    };
    string[] graphic3060 = new string[]
    {
               "Robin post game words/31-60 AH RETRY YUH PRESS-01",
            "Robin post game words/31-60 DONT QUIT LIKE DIS-01",
            "Robin post game words/31-60 GO HARD OR GO HOME-01",
            "Robin post game words/31-60 GWAN DAWG-01",
            "Robin post game words/31-60 KEEP TRYING FAMILY-01",
            "Robin post game words/31-60 NO PAIN NO GAIN-01",
            "Robin post game words/31-60 NEVA SAY NEVA-01",
            "Robin post game words/31-60 NOT THIS TIME BREDRIN-01",
            "Robin post game words/31-60 QUITTERS NEVA WIN-01",
            "Robin post game words/31-60 TRY PICK ANOTHER GOAT-01"
    };
    string[] graphic6090 = new string[]
    {    "Robin post game words/Yuh Soon reach 50-70",
            "Robin post game words/31-90 TUN UP DI TING-01",
            "Robin post game words/61-90 ALMOST THERE-01",
            "Robin post game words/61-90 BIG SCORE SCREENSHOT DIS-01",
            "Robin post game words/61-90 BIG TINGS-01",
            "Robin post game words/61-90 GWAN STAR-01",
            "Robin post game words/61-90 RESPECT FI DAT SCORE-01",
            "Robin post game words/61-90 RUDE BWOY SCORE-01",
            "Robin post game words/61-90 STEPPIN UP-01",
            "Robin post game words/61-90 TOP SCORE SOON COME-01",
            "Robin post game words/61-90 TRY A NEXT GOAT OUTFIT-01"
    };
    string[] graphic9099 = new string[]
    {     "Robin post game words/Mad ting 70-100",
            "Robin post game words/91-99 AWWW SO CLOSE-01",
            "Robin post game words/91-99 BIG TINGS A GWAN-01",
            "Robin post game words/91-99 CLOSE TO TOP-01",
            "Robin post game words/91-99 DONT STOP NOW-01",
            "Robin post game words/91-99 KEEP ON RAMPIN-01",
            "Robin post game words/91-99 MADD TING KEEP TRYING-01",
            "Robin post game words/91-99 NEED A FEW MORE BUCKS-01",
            "Robin post game words/91-99 RAWTID NEARLY THERE-01",
            "Robin post game words/91-99 TRUE BUCHANEER-01",
            "Robin post game words/91-99 YUH SOON REACH TOP SCORE-01"
    };
    string[] graphic100pp = new string[]
    {
              "Robin post game words/Dats a big score 100+",
            "Robin post game words/Smashed it 100+",
            "Robin post game words/on your job 100+",
            "Robin post game words/Like a boss 100+",
            "Robin post game words/Like a boss 100+",
            "Robin post game words/Smashed it 100+",
            "Robin post game words/on your job 100+",
            "Robin post game words/100 A YUH DAT BREDDA-01",
            "Robin post game words/100 ABSOLUTE LEGEND-01",
            "Robin post game words/100 BIG BUCK SCORE-01",
            "Robin post game words/100 BRAPP BRAPP BRAPP-01",
            "Robin post game words/100 DATS A BIG SCORE",
            "Robin post game words/100 LIKE A BOSS-01",
            "Robin post game words/100 SERIOUS TINGS-01",
            "Robin post game words/100 SMASHED IT TOP SCORE-01",
            "Robin post game words/100 YOU'RE ON YOUR JOB-01",
            "Robin post game words/100 YUH RUN DI ROAD-01"
    };
}
