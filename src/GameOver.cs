/*
 * Shows the end-of-level result named by the GameOver string in PlayerPrefs: LevelComplete,
 * TimeUp, LevelSkipped or Crash. Each result turns on its own panel and logs a screen name
 * carrying the level number. Whatever the result, Start adds Earning to TotalEarning and displays
 * Earning and Time. The buttons then reload GamePlay, advance Level and load GamePlay, or return
 * to Vehicle Selection, each first hiding the object tagged IAS.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject crash;
    public GameObject timeUp;
    public GameObject levelComplete;
    public GameObject loading;
    public GameObject nextButton;
    public Text totalEarningTxt;
    public Text timeTxt;
    public GameObject areYouEnjoying;
    public GameObject rateNow;
    public GameObject rateNowPanel;
    /// <summary>
    /// Holds the new TotalEarning once Start has added this run's Earning.
    /// </summary>
    public int totalEarning;
    public GameObject levelSkippedpanel;
    public Text levelskiptext;
    int levelpref;
    public AudioClip levelCompleteClip;
    AudioSource source;
    public AudioClip clip;
    void Awake()
    {
        source = GetComponent<AudioSource>();
        source.playOnAwake = false;
        // Read before any button can change Level, so the skip message shows the level just
        // played.
        levelpref = PlayerPrefs.GetInt("Level");
   
 
    }
    void Start()
    {
        AdmobScript.BannerTC();
        IAS_Manager.RefreshBanners(0, 1);
        AudioListener.volume = 1;
        Time.timeScale = 1;
        // The four checks are separate ifs on one string, so at most one panel appears, and none
        // if the value matches no outcome.
        if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
          
            GoogleAnalytics.Instance.LogScreen("Complete = Level " + PlayerPrefs.GetInt("Level"));
            source.PlayOneShot(levelCompleteClip, 1f);

            // Unlocks the next level only when the finished level is the highest unlocked one, so
            // replaying an earlier level unlocks nothing, and 10, the last level, unlocks none.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") < 10)
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }

            // Below level 10 the next button is offered; at level 10 the complete panel is shown
            // without it.
            if (PlayerPrefs.GetInt("Level") < 10)
            {
                nextButton.SetActive(true);
                levelComplete.SetActive(true);
            }
            if (PlayerPrefs.GetInt("Level") == 10)
            {
                levelComplete.SetActive(true);
                nextButton.SetActive(false);
            }

        }
        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            GoogleAnalytics.Instance.LogScreen("TimeUp = Level " + PlayerPrefs.GetInt("Level"));
            timeUp.SetActive(true);
        }


        if (PlayerPrefs.GetString("GameOver") == "LevelSkipped")
        {
           
            GoogleAnalytics.Instance.LogScreen("Skipped = Level " + PlayerPrefs.GetInt("Level"));
            levelSkippedpanel.SetActive(true);
            levelskiptext.text = "You have skiped level# " + levelpref;
            // As for a finished level, only skipping the highest unlocked one unlocks the next.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") < 10)
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }

        }
        if (PlayerPrefs.GetString("GameOver") == "Crash")
        {
            GoogleAnalytics.Instance.LogScreen("Crash = Level " + PlayerPrefs.GetInt("Level"));
            crash.SetActive(true);
        }

        // Runs on every load, whatever the outcome. For example, TotalEarning 500 plus Earning 120
        // stores 620.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        PlayerPrefs.SetInt("TotalEarning", totalEarning);


        timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
        totalEarningTxt.text = PlayerPrefs.GetInt("Earning") + " XP";
    }
    void Update()
    {

     

     

    }

    public void NextBtnFun()
    {

        AddsCalling.GameOverNextAds();

        Click();
        // At level 10 this button only makes the ad call and plays the click, with no scene
        // change.
        if (PlayerPrefs.GetInt("Level") < 10)
        {
            loading.SetActive(true);
            // FindGameObjectWithTag returns null when nothing carries the IAS tag, so the scene
            // must contain such an object.
            GameObject.FindGameObjectWithTag("IAS").SetActive(false);
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            SceneManager.LoadScene("GamePlay");
        }

    }

    public void RestartBtnFun()
    {
        // CB1234 counts restarts: 0 becomes 1, 1 becomes 2, and at 2 an interstitial is shown and
        // the count resets to 0, so every third restart shows an ad. Other values leave the
        // counter unchanged.
        if (PlayerPrefs.GetInt("CB1234") == 0)
        {
            PlayerPrefs.SetInt("CB1234", 1);
        }
        else if (PlayerPrefs.GetInt("CB1234") == 1)
        {
            PlayerPrefs.SetInt("CB1234", 2);

        }
        else if (PlayerPrefs.GetInt("CB1234") == 2)
        {

            AdmobScript.instance.showInterstitial();
            PlayerPrefs.SetInt("CB1234", 0);
        }
       
        Click();
        loading.SetActive(true);
        GameObject.FindGameObjectWithTag("IAS").SetActive(false);
        SceneManager.LoadScene("GamePlay");


    }

    public void HomeBtnFun()
    {
        Click();
        loading.SetActive(true);
        GameObject.FindGameObjectWithTag("IAS").SetActive(false);
        SceneManager.LoadScene("Vehicle Selection");
        
    }

    public void AreYouEnjoying_Yes()
    {
        Click();
        rateNow.SetActive(true);
        areYouEnjoying.SetActive(false);
    }
    /// <summary>
    /// Declining at either step hides the rating panel and stores Rate as 0; only RateNow_Yes
    /// stores 1.
    /// </summary>
    public void AreYouEnjoying_No()
    {
        Click();
        rateNowPanel.SetActive(false);
        PlayerPrefs.SetInt("Rate", 0);
    }
    public void RateNow_Yes()
    {
        Click();
        PlayerPrefs.SetInt("Rate", 1);
        rateNowPanel.SetActive(false);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.busgame");
    }
    public void RateNow_No()
    {
        Click();
        rateNowPanel.SetActive(false);
        PlayerPrefs.SetInt("Rate", 0);
    }
    void Click()
    {

        source.PlayOneShot(clip, 1f);
    }

}
