/*
 * Runs a three-vehicle selection screen. The left and right buttons cycle activeObjectIdx, and
 * only the matching entries of vehicleList and Car_Specs are shown. Every frame, Update redraws
 * the earnings text, the arrow buttons and the lock state from PlayerPrefs. Ownership is kept as
 * the Vehicle1 to Vehicle3 flags, where 1 means owned, and purchases are paid from TotalEarning.
 * Vehicle 2 can be bought through BuyFun or the ad button, and vehicle 3 through BuyFun or the
 * token button. The lock state for the current index decides whether NextBtnFun may save the
 * choice as Vehicle, one-based, and load the level selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarChange : MonoBehaviour
{
    GameObject[] objects;
    GameObject activeObject;

    /// <summary>
    /// True while the vehicle at activeObjectIdx is not owned. setLocks and LockFree recompute it
    /// every frame, and it gates both BuyFun and NextBtnFun.
    /// </summary>
    bool isLocked;
    public Text totalEarningTxt;

    public Vector3 cameraOffset;
    public GameObject lockedImage;
    /// <summary>
    /// Index into vehicleList and Car_Specs of the vehicle on show. The wraparound in LeftFun and
    /// RightFun keeps it from 0 to vehicleList.Length - 1.
    /// </summary>
    public int activeObjectIdx = 0;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject[] vehicleList;
    /// <summary>
    /// showDialogs deducts Vehicle2Price from TotalEarning when buying index 1, and Vehicle3Price
    /// when buying index 2.
    /// </summary>
    public int Vehicle2Price;
    public int Vehicle3Price;
    public int Vehicle4Price;
    public GameObject unlockDialog;
    public GameObject insuficientCash;
    public Transform[] Car_Specs;
    public GameObject playbtn;
    public GameObject videoAdUnlocking;
    public GameObject tokenBtnUnlock;
    public AudioClip click;
    public GameObject price;
    bool selectScreen = true;
    AudioSource source;
    public GameObject exitDlg;
    public GameObject Transparent;
    void Start()
    {
        AdmobScript.BannerTC();
        IAS_Manager.RefreshBanners(0, 1);
        GoogleAnalytics.Instance.LogScreen(Application.loadedLevelName);
        AudioListener.volume = 1;
        source = GetComponent<AudioSource>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Time.timeScale persists across scene loads, so it is reset to 1 here; at 0 the Invoke
        // delay used by Update would not elapse.
        Time.timeScale = 1;

        isLocked = false;
      
        totalEarningTxt.text = "" + PlayerPrefs.GetInt("TotalEarning") + " XP";


        // Vehicle1 is set to owned on every start, so LockFree shows the first vehicle as Free and
        // it is never locked.
        PlayerPrefs.SetInt("Vehicle1", 1);
      
    }

    void Update()
    {
        // Redrawn every frame, so a purchase made by any handler shows without an explicit
        // refresh.
        totalEarningTxt.text = "" + PlayerPrefs.GetInt("TotalEarning") + " XP";
        // The bounds are 0 and the last index. With a single vehicle both bounds match, and
        // because the max check runs last, only the left button is left shown.
        setLeftRightButtons(activeObjectIdx, 0, vehicleList.Length - 1);
        // Order matters here: setLocks resets isLocked and sets up the panel for a locked vehicle,
        // and then LockFree overrides the panel when the vehicle is owned.
        setLocks();
        LockFree();
        // GetKeyDown is true only on the frame Escape goes down, so one press queues the dialog
        // tween and the ShowIAS call once.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Transparent.SetActive(true);
            iTween.MoveTo(exitDlg, iTween.Hash("x", 0, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.none, "islocal", true));
            // ShowIAS runs after a one-second delay.
            Invoke("ShowIAS", 1f);

        }

      
    }

    void ShowIAS()
    {
        IAS_Manager.RefreshBanners(0, 1);
        // Needs a GameObject named New with a GUITexture; GameObject.Find returns null when no
        // such object exists, and this line would then throw.
        GameObject.Find("New").transform.GetComponent<GUITexture>().enabled = true;
    }
    public void LeftFun()
    {
        ClickFun();
        activeObjectIdx--;
        if (activeObjectIdx < 0)
        {
            // Stepping left from 0 wraps to the last index; with three vehicles, 0 becomes 2.
            activeObjectIdx = vehicleList.Length - 1;
        }
        // All vehicles and spec panels are hidden before the new pair is shown, so only one pair
        // stays active.
        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);

    }

    public void RightFun()
    {
        ClickFun();
        activeObjectIdx++;
        if (activeObjectIdx >= vehicleList.Length)
        {
            // With three vehicles, stepping right from index 2 wraps to 0.
            activeObjectIdx = 0;
        }
        setAllGameObjectFalse(vehicleList);
        setGameObjectActive(vehicleList, activeObjectIdx);
    }



    /// <summary>
    /// Shows both arrows inside the range and hides the one that would point past min or max. The
    /// three checks run in order, so the last matching one decides.
    /// </summary>
    void setLeftRightButtons(int number, int min, int max)
    {

        if (number != min && number != max)
        {
            rightButton.SetActive(true);
            leftButton.SetActive(true);
        }

        if (number == min)
        {

            leftButton.SetActive(false);
            rightButton.SetActive(true);

           
        }

        if (number == max)
        {
            rightButton.SetActive(false);
            leftButton.SetActive(true);
        }

    }








    /// <summary>
    /// Buys vehicle 2 or 3 with earnings. The balance must be at least the price; otherwise the
    /// insufficient-cash panel is shown.
    /// </summary>
    void showDialogs()
    {



        // The Vehicle2 check stops a second charge for a vehicle already owned. For example,
        // TotalEarning 1000 with Vehicle2Price 600 leaves 400.
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle2Price);
            PlayerPrefs.SetInt("Vehicle2", 1);

            playbtn.SetActive(true);

            isLocked = false;



        }
        else if (activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
        {

            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle3Price);
            playbtn.SetActive(true);
            PlayerPrefs.SetInt("Vehicle3", 1);

            isLocked = false;

        }
        else
        {

            // Any other case, such as too small a balance, slides the panel in and then, after
            // three seconds, back out to x = -1000.
            iTween.MoveTo(insuficientCash, iTween.Hash("x", 0f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.none, "islocal", true));
            iTween.MoveTo(insuficientCash, iTween.Hash("x", -1000f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true, "delay", 3f));
        }

    }
    void setLocks()
    {
        // Reset first, so moving away from a locked vehicle clears the lock in the same frame.
        isLocked = false;
        if (activeObjectIdx == 0 && PlayerPrefs.GetInt("Vehicle1") == 0)
        {
            playbtn.SetActive(false);
            isLocked = true;
            price.SetActive(false);
            videoAdUnlocking.SetActive(false);
            tokenBtnUnlock.SetActive(false);

        }
        // Vehicle 2 offers only the ad unlock, while vehicle 3 below offers only the token unlock.
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            playbtn.SetActive(false);
            videoAdUnlocking.SetActive(true);
            tokenBtnUnlock.SetActive(false);

            isLocked = true;
            price.SetActive(false);

        }
        if (activeObjectIdx == 2 && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            playbtn.SetActive(false);
            price.SetActive(false);
            tokenBtnUnlock.SetActive(true);
            videoAdUnlocking.SetActive(false);
            isLocked = true;

        }
    }


    /// <summary>
    /// For an owned vehicle, sets the price label to Free for vehicle 1 and to Owned for the
    /// others, and hides both unlock buttons.
    /// </summary>
    void LockFree()
    {
        if (activeObjectIdx == 0 && PlayerPrefs.GetInt("Vehicle1") == 1)
        {
            playbtn.SetActive(true);
            isLocked = false;
            price.SetActive(true);
            price.GetComponent<Text>().text = "Free";
            videoAdUnlocking.SetActive(false);
            tokenBtnUnlock.SetActive(false);

        }
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("Vehicle2") == 1)
        {
            playbtn.SetActive(true);
            isLocked = false;
            price.SetActive(true);
            price.GetComponent<Text>().text = "Owned";
            videoAdUnlocking.SetActive(false);
            tokenBtnUnlock.SetActive(false);

        }
        if (activeObjectIdx == 2 && PlayerPrefs.GetInt("Vehicle3") == 1)
        {
            playbtn.SetActive(true);
            isLocked = false;
            price.SetActive(true);
            price.GetComponent<Text>().text = "Owned";
            videoAdUnlocking.SetActive(false);
            tokenBtnUnlock.SetActive(false);

        }

    }







    /// <summary>
    /// The loop runs up to mlist.Length, so Car_Specs and vehicleList need at least that many
    /// entries or the indexing throws.
    /// </summary>
    void setAllGameObjectFalse(GameObject[] mlist)
    {
        for (int i = 0; i < mlist.Length; i++)
        {
            mlist[i].gameObject.SetActive(false);
            Car_Specs[i].gameObject.SetActive(false);
            vehicleList[i].gameObject.SetActive(false);
        }

    }


    void setGameObjectActive(GameObject[] mlist, int n)
    {
        // n must be a valid index into vehicleList, Car_Specs and mlist.
        vehicleList[n].gameObject.SetActive(true);

        Car_Specs[n].gameObject.SetActive(true);
        mlist[n].gameObject.SetActive(true);
    }

    public void BuyFun()
    {
        ClickFun();
        // Only a locked vehicle reaches showDialogs, so pressing buy on an owned vehicle just
        // plays the click.
        if (isLocked)
        {
            showDialogs();


        }

    }
    public void NextBtnFun()
    {
        ClickFun();
        if (!isLocked)
        {
            // Saved one-based, so index 0 is stored as 1; GameManager maps 1, 2 and 3 back onto
            // its vehicles array.
            PlayerPrefs.SetInt("Vehicle", activeObjectIdx + 1);
            IAS_Manager.RefreshBanners(0, 1);
            SceneManager.LoadScene("Level Selection");

        }


    }
    public void showAd()
    {
        ClickFun();
        AdmobScript.instance.showInterstitial();
        PlayerPrefs.SetInt("ADDDD", 1);
    }
    void ClickFun()
    {

        // Uses the AudioSource fetched in Start.
        source.PlayOneShot(click, 1f);
    }

    public void RateUs()
    {
        ClickFun();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.busgame");
    }

    public void MoreApps()
    {
        ClickFun();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void VideoUnlockFun()
    {

        // Marks Vehicle2 as owned in the same call that requests the interstitial, and LockFree
        // then shows it as Owned from the next frame.
        PlayerPrefs.SetInt("Vehicle2", 1);
        AdmobScript.instance.showInterstitial();
        videoAdUnlocking.SetActive(false);
        playbtn.SetActive(true);

    }
    public void TokkenUnlockFun()
    {

        // Fixed cost of 400 for vehicle 3. A balance of exactly 400 is accepted and leaves 0.
        if (PlayerPrefs.GetInt("TotalEarning") < 400)
        {

            iTween.MoveTo(insuficientCash, iTween.Hash("x", 0f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.none, "islocal", true));
            iTween.MoveTo(insuficientCash, iTween.Hash("x", -1000f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true, "delay", 3f));

        }
        else
        {
            // For example, a balance of 650 leaves 250 after the deduction.
            PlayerPrefs.SetInt("Vehicle3", 1);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - 400);
            tokenBtnUnlock.SetActive(false);
            playbtn.SetActive(true);
        }

    }

    public void YesFun()
    {
        // Quit is called only on Android, so on other platforms Yes leaves the dialog open.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.Quit();
        }

    }
    public void NoFun()
    {

        // Undoes what Escape opened: hides the overlay and the New texture, and slides the dialog
        // back to x = -2000.
        Transparent.SetActive(false);
        GameObject.Find("New").transform.GetComponent<GUITexture>().enabled = false;
        iTween.MoveTo(exitDlg, iTween.Hash("x", -2000f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.none, "islocal", true));


    }
}
