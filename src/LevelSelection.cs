/*
 * Shows the level-select screen: on start it makes sure at least one level is unlocked, whitens
 * the buttons of unlocked levels, and plays a punch-scale tween on the first map page's buttons. A
 * level button calls LoadLevel, which stores "Level" and, if that number is not above the unlocked
 * count, shows loading and loads GamePlay half a second later. The arrow buttons switch map pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelection : MonoBehaviour {

	public Button[] levelButton;
	public GameObject loading;
	public int pageNo;
	AudioSource source;
	int unlockLevelNum;
	public AudioClip click;
	public GameObject leftbtn;
	public GameObject rightbtn;
	public GameObject[] mapPages;
	public int levelNum = 1;

	void Start () {
        GoogleAnalytics.Instance.LogScreen(Application.loadedLevelName);

		source = Camera.main.GetComponent<AudioSource>();
		// GetInt returns 0 for a missing key, so on the first visit 1 is stored.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum  = PlayerPrefs.GetInt("UnlockedLevel");
		} else {
			unlockLevelNum  = PlayerPrefs.GetInt("UnlockedLevel");
		}
		levelNum = 1;
		unlockLevels (unlockLevelNum);
		for(int i =0 ; i < mapPages [0].transform.childCount ; i++){
			iTween.PunchScale(mapPages[0].transform.GetChild(i).gameObject,iTween.Hash("x",1.2f,"y",1.2f));

		}

	}
	void nextButtonFunction(){
		// With "UnlockedLevel" at 3, level numbers up to 3 load; a higher number returns with
		// nothing shown.
		if(unlockLevelNum >= levelNum){
			GameObject.FindGameObjectWithTag ("IAS").SetActive (false);
			loading.SetActive (true);
			Invoke("LOAD",0.5f);

		}
		else{
			return;
		}
	}
	void LOAD(){
		// The "CB123" flag is saved, so this interstitial is shown on the first such load only.
		if(PlayerPrefs.GetInt("CB123") == 0){
			AdmobScript.instance.showInterstitial();
			PlayerPrefs.SetInt("CB123",1);
		}
		SceneManager.LoadScene ("GamePlay");
	}
	void unlockLevels(int num){
		for(int i = 0; i < num ; i++){
			levelButton [i].transform.GetComponent<Image> ().color = Color.white;

		}
	}
	public void leftFun ()
	{
		if (pageNo > 0) {
			pageNo--;
		}
		PageEnabled (pageNo);
		for(int i =0 ; i < mapPages [0].transform.childCount ; i++){
			iTween.PunchScale(mapPages[0].transform.GetChild(i).gameObject,iTween.Hash("x",1.2f,"y",1.2f));
		}
	}
	public void RightFun ()
	{
		if (pageNo < 2) {
			pageNo++;
		}
		PageEnabled (pageNo);
		for(int i =0 ; i < mapPages [1].transform.childCount ; i++){
			iTween.PunchScale(mapPages[1].transform.GetChild(i).gameObject,iTween.Hash("x",1.2f,"y",1.2f));

		}
	}
	/// <summary>
	/// Hides every page, then shows page num; page 1 hides the right arrow and page 0 hides the
	/// left.
	/// </summary>
	public void PageEnabled(int num){
		for (int i = 0; i < mapPages.Length; i++) {
			mapPages [i].SetActive (false);
		}
		if (pageNo == 1) {
			rightbtn.SetActive (false);
			leftbtn.SetActive (true);
		}
		if (pageNo == 0) {
			rightbtn.SetActive (true);
			leftbtn.SetActive (false);
		}
		mapPages [num].SetActive (true);
	}
	public void LoadLevel(int number){
		ClickFun ();
		levelNum = number;
		PlayerPrefs.SetInt("Level",levelNum);
		nextButtonFunction ();
	}
	public void BackButton(){
		ClickFun ();
		loading.SetActive (true);
		GameObject.FindGameObjectWithTag ("IAS").SetActive (false);
		SceneManager.LoadScene ("Vehicle Selection");
	}
	void ClickFun(){
		source.PlayOneShot(click,1f);
	}
	public void SkipLevelAd(){
		PlayerPrefs.SetInt("UnlockLevelAds",1);
	}
}
