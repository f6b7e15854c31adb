/*
 * Runs the in-level HUD and rules: each frame it counts down the level timer and the fuel gauge,
 * and, once a passenger is aboard, a delivery timer; it also decides when and how the level ends.
 * RayCastControllerScript sets picDone, passengerTime and endPosition here and reads
 * totalPassengers. Both scripts advance GameManager's currentGroup to move through the passenger
 * groups. The result is passed to the "Game Over" scene through the PlayerPrefs keys "GameOver",
 * "Earning" and "Time". Pausing and the empty-fuel panel slow Time.timeScale and mute audio;
 * resuming, refuelling and restarting set them back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
public class HoodScript : MonoBehaviour{

	public GameObject pauseMenu,loading,fuel,goodJobImage,missCompleteImage,fuellow,
					dollarSign,passengerMissed,fuelPanel,missionFailed;
	public Text timeText,passengerDropTime,passengerEarning,insufficientCash;
	/// <summary>
	/// Filled from the level table in setLevelValues; checked against the delivered count when the
	/// last group's timer runs out.
	/// </summary>
	[HideInInspector]
	public int totalPassengers;
	[HideInInspector]
	public float levelTime;
	/// <summary>
	/// Delivery countdown in seconds. The raycast controller sets it on pickup: 80 when the level
	/// time left is greater than its current value, otherwise the level time left.
	/// </summary>
	[HideInInspector]
	public float passengerTime;
	[HideInInspector]
	public bool isPause,gameOver,endPosition,picDone;
	[HideInInspector]
	public float mytime,timeBarValue,totalTime;
	[HideInInspector]
	public int earning;
	float amount;
	TimeSpan remainTime;
	public AudioClip buttonclick,screemEffect,dollarEffect,hornEffect;
	AudioSource source;
	RayCastControllerScript raycastObj;
	GameManager gameManagerObj;

	void Awake(){
		// Applies the saved quality choice before the first frame: 0 picks the lowest level with
		// bloom off, 1 and 2 turn bloom on, and any other value changes nothing.
		if (PlayerPrefs.GetInt ("Settings") == 0) {
			QualitySettings.SetQualityLevel (0);
			Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = false;
		}
		if(PlayerPrefs.GetInt("Settings") == 1){
			QualitySettings.SetQualityLevel (1);
			Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = true;
		}
		if (PlayerPrefs.GetInt ("Settings") == 2) {
			QualitySettings.SetQualityLevel (2);
			Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = true;
		}

	}

	void Start () {
		AdmobScript.Hidee ();
        GoogleAnalytics.Instance.LogScreen("Playing = Level " + PlayerPrefs.GetInt("Level"));
		Instantiate(Resources.Load("New"));
		remainTime = TimeSpan.FromSeconds (mytime);
		AudioListener.volume = 1;
		gameManagerObj = FindObjectOfType<GameManager> ();
		raycastObj = FindObjectOfType<RayCastControllerScript> ();
		source = Camera.main.GetComponent <AudioSource>();
		// Time.timeScale carries across scene loads, so a slowed scale left by a pause or an empty
		// tank would otherwise still apply.
		Time.timeScale = 1f ;
		setLevelValues ();
		// totalTime keeps the starting limit, so this must come after setLevelValues has set
		// mytime.
		totalTime = mytime;
		timeBarValue = 1;
	}

	void Update () {
		remainTime = TimeSpan.FromSeconds (mytime);
		gameCalculation ();
		// TimeSpan text is "hh:mm:ss" plus any fraction; 320.4 s gives "00:05:20.4000000", so
		// Substring(4,4) shows "5:20", and 45.7 s gives Substring(6,2) = "45".
		if (remainTime > TimeSpan.FromSeconds (60)) {
			timeText.text =" "+remainTime.ToString().Substring(4, 4);
		}
		else{
			timeText.text =" "+remainTime.ToString().Substring(6, 2)+" Sec";
		}
	}
	public void gameCalculation(){
		// While paused, the countdowns and fuel drain stop, but the end-of-level checks further
		// down still run.
		if (isPause == false) {
			passengerEarning.text = PlayerPrefs.GetInt ("Earning") + " XP";
			if (picDone) {
				passengerTime -= Time.deltaTime;
				passengerDropTime.transform.GetChild (0).GetComponent<Text> ().text = (int)passengerTime + " sec";
				// Under 11 s the delivery timer turns red and pulses with a ping-pong scale tween
				// until ResetPassengerTimeText stops it.
				if (passengerTime < 11) {
					iTween.ScaleTo (passengerDropTime.transform.GetChild (0).gameObject, iTween.Hash ("x", 1.5f,"y", 1.5f,"easetype", iTween.EaseType.easeInOutSine,"looptype", iTween.LoopType.pingPong));
					passengerDropTime.transform.GetChild (0).GetComponent<Text> ().color = Color.red;
					// The passenger is missed: the notice slides in, and a second tween slides it
					// back out after 3 s.
					if (passengerTime <= 0) {
						iTween.MoveTo (passengerMissed, iTween.Hash ("x", 0f,"easetype", iTween.EaseType.easeInOutQuad,"looptype", iTween.LoopType.none,"islocal", true));
						iTween.MoveTo (passengerMissed, iTween.Hash ("x", -1000f,"easetype", iTween.EaseType.easeInOutSine,"looptype", iTween.LoopType.none,"islocal", true,"delay",3f));
						// If groups remain, the next one is shown; otherwise the last group
						// decides the level's outcome.
						if (gameManagerObj.currentGroup != gameManagerObj.childPassengers.Count - 1) {
							gameManagerObj.currentGroup++;
							gameManagerObj.childPassengers [gameManagerObj.currentGroup].SetActive (true);
							// Runs after currentGroup has been incremented, so currentGroup - 1 is the group
							// that was just missed.
							Invoke ("DisableCurrentChild",3);
						} else if (gameManagerObj.currentGroup == gameManagerObj.childPassengers.Count - 1) {
							// The level still completes when the delivered count equals
							// totalPassengers or is at least one; otherwise it ends as a crash.
							if (raycastObj.currentPassengers == totalPassengers||raycastObj.currentPassengers >= 1) {
								raycastObj.LevelCompleteCoroutine ();
							} else {
								gameOver = true;

							}

						}
						// Hiding the timer and clearing picDone stops this branch from running
						// again on the next frame.
						ResetPassengerTimeText ();
						passengerDropTime.gameObject.SetActive (false);
						picDone = false;
					}
				}

			}		
			mytime -= Time.deltaTime;
			// A fixed amount is taken each frame, not each second: 1 / 0.00008 = 12,500 frames,
			// about 208 s at 60 fps. Image clamps fillAmount at 0.
			amount = fuel.GetComponent<Image>().fillAmount -=  0.00008f;
			if (amount <= 0.5) {
				fuel.GetComponent<Image>().color = Color.yellow;
			}
			if (amount <= 0.25) {
				fuel.GetComponent<Image>().color = Color.red;
				fuellow.SetActive (true);
			}

			// When the tank is empty, all three checks pass; the 0.25 one turns the low-fuel
			// warning on and this one turns it off again, so only the fuel panel shows.
			if (amount <= 0.0f) {
				fuellow.SetActive (false);
				fuelPanel.SetActive (true);
				// The game is slowed almost to a stop rather than paused; WatchAdForFuel or
				// CutXpsForFuel set the scale back to 1.
				Time.timeScale = 0.001f;
				AudioListener.volume = 0;
			}

		}
		// endPosition is set at the end of WaitForLevelComplete, or below when time runs out with
		// a passenger delivered; the time left is saved truncated, e.g. 37.8 becomes 37.
		if (endPosition && !gameOver) {
			PlayerPrefs.SetInt ("Time", (int)mytime);
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			SceneManager.LoadScene ("Game Over");
		}
		// When time runs out with at least one delivery, endPosition is set and the level-complete
		// branch above loads the scene on the next frame.
		if (mytime <= 0f) {
			if (raycastObj.currentPassengers >= 1) {
				endPosition = true;
			} else {
				PlayerPrefs.SetInt ("Earning", 0);
				PlayerPrefs.SetInt ("Time", 0);
				PlayerPrefs.SetString ("GameOver", "TimeUp");
				SceneManager.LoadScene ("Game Over");
			}
		}
		// gameOver comes from a missed last passenger, a crash elsewhere, or Wait after a failed
		// fuel purchase; earnings and time are zeroed.
		if (gameOver) {
			PlayerPrefs.SetInt ("Earning", 0);
			PlayerPrefs.SetInt ("Time", 0);
			PlayerPrefs.SetString ("GameOver", "Crash");
			SceneManager.LoadScene ("Game Over");
		}
		if (mytime < 11) {
			iTween.ScaleTo (timeText.gameObject, iTween.Hash ("x", 1.5f,"y", 1.5f,"easetype", iTween.EaseType.easeInOutSine,"looptype", iTween.LoopType.pingPong));
			timeText.color = Color.red;
		}
	}
	public void pauseFunction(){
		ClickFun ();
		// Sets a tiny scale instead of 0 and sets isPause so the countdowns stop; ResumeFun undoes
		// each of these steps.
		Time.timeScale = 0.001f;
		isPause = true;
		pauseMenu.SetActive (true);
		IAS_Manager.RefreshBanners (0,1,false);
		GameObject.FindGameObjectWithTag ("IAS").transform.GetComponent<GUITexture> ().enabled = true;
		AudioListener.volume = 0;
	}
	/// <summary>
	/// Maps the saved "Level" to a time limit and passenger target; for example, level 7 gives 450
	/// s (7:30) and 3 passengers. Any other value keeps the current values.
	/// </summary>
	void setLevelValues(){
		PlayerPrefs.SetInt ("Earning", 0);
		switch (PlayerPrefs.GetInt("Level")) {
		case 0:
			mytime = 160;
			totalPassengers = 1;

			break;
		case 1:
			mytime = 300;
			totalPassengers = 2;

			break;
		case 2:
			mytime = 350;
			totalPassengers = 1;

			break;
		case 3:
			mytime = 350;
			totalPassengers = 1;

			break;
		case 4:
			mytime = 400;
			totalPassengers = 2;

			break;
		case 5:
			mytime = 400;
			totalPassengers = 2;

			break;
		case 6:
			mytime = 400;
			totalPassengers = 2;

			break;
		case 7:
			mytime = 450;
			totalPassengers = 3;

			break;
		case 8:
			mytime = 450;
			totalPassengers =3;

			break;
		case 9:
			mytime = 450;
			totalPassengers =3;

			break;
		case 10:
			mytime = 450;
			totalPassengers =4;

			break;
		}
	}


	public void MenuFun(){
		ClickFun ();
		loading.SetActive (true);
		GameObject.FindGameObjectWithTag ("IAS").transform.GetComponent<GUITexture> ().enabled = false; 
		SceneManager.LoadScene ("Vehicle Selection");
	}
	public void RestartFun(){
		ClickFun ();
		// WaitForSeconds uses scaled time, so the 2 s delay would never end at the paused scale of
		// 0.001 without this reset.
		Time.timeScale = 1f ;
		loading.SetActive (true);
		GameObject.FindGameObjectWithTag ("IAS").transform.GetComponent<GUITexture> ().enabled = false;
		StartCoroutine (waitforLevelLoad ());

	}
	public void ResumeFun(){
		ClickFun ();
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
		GameObject.FindGameObjectWithTag ("IAS").transform.GetComponent<GUITexture> ().enabled = false;
		AudioListener.volume = 1;
		isPause = false;
	}
	public void LevelSkip(){
		ClickFun ();
		PlayerPrefs.SetString ("GameOver", "LevelSkipped");
		SceneManager.LoadScene ("Game Over");
	}
	IEnumerator waitforLevelLoad(){
		yield return new WaitForSeconds (2f);
		SceneManager.LoadScene ("GamePlay");
		StopCoroutine (waitforLevelLoad ());
	}
	void DisableCurrentChild(){
		gameManagerObj.childPassengers [gameManagerObj.currentGroup - 1].SetActive (false);
	}
	public void HornFun(){
		source.PlayOneShot(hornEffect,1f);
	}
	public void DollarFun(){
		source.PlayOneShot(dollarEffect,1f);

	}
	void ClickFun(){
		source.PlayOneShot(buttonclick,1f);
	}
	/// <summary>
	/// Stops the pulse tween and puts the delivery timer back to green at normal size, ready for
	/// the next passenger.
	/// </summary>
	public void ResetPassengerTimeText(){
		passengerDropTime.transform.GetChild (0).GetComponent<Text> ().color = Color.green;
		passengerDropTime.transform.GetChild (0).localScale = Vector3.one;
		iTween.Stop (passengerDropTime.transform.GetChild (0).gameObject);
	}
	/// <summary>
	/// Refills the tank to full, sets the gauge colour back, and restores time and sound.
	/// </summary>
	public void WatchAdForFuel(){
		AdmobScript.instance.showInterstitial ();
		Time.timeScale = 1;
		fuelPanel.SetActive (false);
		AudioListener.volume = 1;
		fuel.GetComponent<Image> ().fillAmount = 1;
		fuel.GetComponent<Image> ().color = Color.white;
	}
	public void CutXpsForFuel(){
		// Costs 50 from the lasting "TotalEarning"; for example, 120 becomes 70. Below 50, the
		// level fails after the message.
		if (PlayerPrefs.GetInt ("TotalEarning") >= 50) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - 50);
			fuel.GetComponent<Image> ().fillAmount = 1;
			fuel.GetComponent<Image> ().color = Color.white;
			Time.timeScale = 1;
			fuelPanel.SetActive (false);
			AudioListener.volume = 1;
		}
		else{
			insufficientCash.gameObject.SetActive (true);
			insufficientCash.text = "SORRY! NOT ENOUGH XP";
			// Gives the "not enough XP" message two seconds before Wait flags the level as failed.
			// Invoke counts scaled time, and the fuel panel has slowed it, so the delay is scaled too.
			Invoke ("Wait", 2.0f * Time.timeScale);

		}
	}

	/// <summary>
	/// Raising gameOver makes the next gameCalculation load Game Over as a crash.
	/// </summary>
	void Wait(){
		gameOver = true;
	}
}
