/*
 * Runs the quality dialog: it stays hidden once it has been closed, and the saved "Settings" value
 * picks the tick mark and quality level. Each button updates the tick, the level and the saved
 * value, which HoodScript's Awake later reads to set quality and bloom.
 */
using UnityEngine;

public class Quality : MonoBehaviour {

	public GameObject qualityDlg;
	public GameObject lowTick;
	public GameObject mediumTick;
	public GameObject highTick;
	void Awake () {
		// Runs in Awake so the dialog is hidden before the first frame.
		if (PlayerPrefs.GetInt ("QSetting") == 1) {
			qualityDlg.SetActive (false);
		}
	}	
	void Start () {
		if (PlayerPrefs.GetInt ("Settings") == 0) {
			lowTick.SetActive (true);
			mediumTick.SetActive (false);
			highTick.SetActive (false);
			QualitySettings.SetQualityLevel (0);
		}
		if (PlayerPrefs.GetInt ("Settings") == 1) {
			lowTick.SetActive (false);
			mediumTick.SetActive (true);
			highTick.SetActive (false);
			QualitySettings.SetQualityLevel (1);
		}
		if (PlayerPrefs.GetInt ("Settings") == 2) {
			lowTick.SetActive (false);
			mediumTick.SetActive (false);
			highTick.SetActive (true);
			QualitySettings.SetQualityLevel (2);
		}
	}

	public void qualitybtnClick(){
		qualityDlg.SetActive (true);
	}
	public void lowClick(){
		lowTick.SetActive (true);
		mediumTick.SetActive (false);
		highTick.SetActive (false);
		QualitySettings.SetQualityLevel (0);
		PlayerPrefs.SetInt ("Settings", 0);
	}
	public void mediumClick(){
		lowTick.SetActive (false);
		mediumTick.SetActive (true);
		highTick.SetActive (false);
		QualitySettings.SetQualityLevel (1);
		PlayerPrefs.SetInt ("Settings", 1);
	}
	public void highClick(){
		lowTick.SetActive (false);
		mediumTick.SetActive (false);
		highTick.SetActive (true);
		QualitySettings.SetQualityLevel (2);
		PlayerPrefs.SetInt ("Settings", 2);
	}
	/// <summary>
	/// Saving "QSetting" as 1 keeps the dialog hidden on later visits.
	/// </summary>
	public void crosCLK(){
	qualityDlg.SetActive (false);
		PlayerPrefs.SetInt ("QSetting", 1);
	}
}
