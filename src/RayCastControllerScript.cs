/*
 * Casts a ray straight down from the vehicle each frame. A "Parking" marker underneath picks
 * passengers up and an "EndPoint" marker drops them off, each only when the vehicle faces within
 * 10 degrees of the marker's forward. Each stop freezes the vehicle for 7 s and turns the marker
 * off so it fires once. A drop-off adds 100 to "Earning" and advances GameManager's currentGroup;
 * on the last group it starts the level-complete sequence, which sets HoodScript's endPosition.
 */
using UnityEngine;
using System.Collections;


public class RayCastControllerScript : MonoBehaviour {
	float angle;
	HoodScript hoodObj;
	GameManager gameManagerObj;
	[HideInInspector]
	public int currentPassengers;

	void Start () {
		gameManagerObj = FindObjectOfType<GameManager>();
		hoodObj = FindObjectOfType<HoodScript> ();
	}
	
	void Update () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit)) {
			Debug.DrawLine (transform.position, hit.point, Color.red);
			if (hit.collider.tag == "Parking") {
				angle = Vector3.Angle (hit.transform.forward, transform.forward);
				// Vector3.Angle ignores direction of turn, so a vehicle 8 degrees left or right of
				// the marker both count as aligned.
				if (angle < 10) {
					hoodObj.picDone = true;
					hoodObj.passengerTime = hoodObj.mytime > hoodObj.passengerTime ?  80 : hoodObj.mytime;
					PassengerEnterAI.isBusArrive = true;
					hoodObj.passengerDropTime.gameObject.SetActive (true);
					// Turns on the parking marker's third sibling, the drop-off point for this
					// pickup.
					EnableEndPositions (hit.collider.transform.parent);
					hit.collider.gameObject.SetActive (false);
					// Making the collider a trigger and the body kinematic holds the vehicle in
					// place; LeaveForDestination undoes both after 7 s.
					GetComponentInParent<BoxCollider> ().isTrigger = true;
					GetComponentInParent<Rigidbody> ().isKinematic = true;
					Invoke ("LeaveForDestination", 7);
				}
			}
			if (hit.collider.tag == "EndPoint") {
				angle = Vector3.Angle (hit.transform.forward, transform.forward);
				if (angle<10) {
					GetComponentInParent<BoxCollider> ().isTrigger = true;
					hoodObj.picDone = false;
					hoodObj.passengerTime = hoodObj.mytime > hoodObj.passengerTime ?  80 : hoodObj.mytime;
					hoodObj.passengerDropTime.gameObject.SetActive (false);
					currentPassengers++;
					ActivitiesOnPassengerDrop ();
					hit.collider.gameObject.SetActive (false);
					transform.parent.GetComponentInChildren<PassengersControllingScript> ().GeneratePassenger ();
					GetComponentInParent<Rigidbody> ().isKinematic = true;
					hoodObj.ResetPassengerTimeText ();
					Invoke ("LeaveForDestination", 7);

				}
			}
		}
	}
	void LeaveForDestination(){
		GetComponentInParent<Rigidbody> ().isKinematic = false;
		GetComponentInParent<BoxCollider> ().isTrigger = false;
	}
	public void ActivitiesOnPassengerDrop(){
		hoodObj.DollarFun ();
		PlayerPrefs.SetInt ("Earning", PlayerPrefs.GetInt ("Earning") + 100);
		iTween.MoveTo (hoodObj.dollarSign, iTween.Hash ("y", 0f,"easetype", iTween.EaseType.easeInOutQuad,"looptype", iTween.LoopType.none,"islocal", true));
		iTween.MoveTo (hoodObj.dollarSign, iTween.Hash ("y", -1000f,"easetype", iTween.EaseType.easeInOutSine,"looptype", iTween.LoopType.none,"islocal", true,"delay",2f));
		if(gameManagerObj.currentGroup == gameManagerObj.childPassengers.Count -1 ) {
			// On the last group the level completes when the delivered count equals
			// totalPassengers or is at least one.
			if (currentPassengers == hoodObj.totalPassengers||currentPassengers >= 1) {
				LevelCompleteCoroutine ();
			} else {
				hoodObj.gameOver = true;

			}

		}
		else{
			// currentGroup is incremented before DisableCurrentChild runs, so it turns off the
			// group just served, at index currentGroup - 1.
			Invoke("GoodJobFun",3);
			gameManagerObj.currentGroup ++ ;
			gameManagerObj.childPassengers [gameManagerObj.currentGroup].SetActive (true);
			Invoke ("DisableCurrentChild",3);
		}

		}
	void EnableEndPositions(Transform obj)
	{
		obj.GetChild (2).gameObject.SetActive (true);
	}
	void DisableCurrentChild()
	{
		gameManagerObj.childPassengers [gameManagerObj.currentGroup - 1].SetActive (false);
	}
	void GoodJobFun(){
		iTween.MoveTo (hoodObj.goodJobImage, iTween.Hash ("x", 0f,"easetype", iTween.EaseType.easeInOutQuad,"looptype", iTween.LoopType.none,"islocal", true));
		iTween.MoveTo (hoodObj.goodJobImage, iTween.Hash ("x", -1000f,"easetype", iTween.EaseType.easeInOutSine,"looptype", iTween.LoopType.none,"islocal", true,"delay",2f));

	}
	public void LevelCompleteCoroutine(){
		StartCoroutine (WaitForLevelComplete());
	}
	/// <summary>
	/// Waits 3 s, slides in the mission-complete image, waits 4 more, then sets endPosition; all
	/// waits use scaled time.
	/// </summary>
	IEnumerator WaitForLevelComplete()
	{
		yield return new WaitForSeconds (3f);
		iTween.MoveTo (hoodObj.missCompleteImage, iTween.Hash ("x", 0f,"easetype", iTween.EaseType.easeInOutQuad,"looptype", iTween.LoopType.none,"islocal", true));
		yield return new WaitForSeconds (4f);
		hoodObj.endPosition = true;

		StopCoroutine (WaitForLevelComplete ());
	}
}
