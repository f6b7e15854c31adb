/*
 * Loads the vehicle selection scene in the background a tenth of a second after start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	void Start () {
		
		Invoke ("Wait", .1f);
	}
	void Wait () {
		SceneManager.LoadSceneAsync ("Vehicle Selection");
	}
}
