/*
 * Remembers the passenger group whose trigger the vehicle last entered. On drop-off, it replaces
 * each passenger's enter behaviour with PassengerExitAI and places the passengers at this object's
 * position, two seconds apart.
 */
using UnityEngine;
using System.Collections;

public class PassengersControllingScript : MonoBehaviour {

	[HideInInspector]
	public GameObject m_tempPassenger;

	void OnTriggerEnter(Collider other){

		if(other.GetComponent<Collider> ().tag == "Passengers"){
			m_tempPassenger = other.transform.parent.gameObject;

		}

	}
	public void GeneratePassenger(){
		for (int i = 0; i < m_tempPassenger.transform.childCount; i++) {
			Destroy (m_tempPassenger.transform.GetChild (i).GetComponent<PassengerEnterAI> ());
			m_tempPassenger.transform.GetChild (i).gameObject.AddComponent<PassengerExitAI> ();
			// One coroutine starts per child, and each one goes through every child in turn.
			StartCoroutine (WaitForPassengerGeneration ());
		}
	}
	IEnumerator WaitForPassengerGeneration()
	{
		for (int i = 0; i < m_tempPassenger.transform.childCount; i++) {
			m_tempPassenger.transform.GetChild (i).transform.position = transform.position;	
			m_tempPassenger.transform.GetChild (i).gameObject.SetActive (true);
			yield return new WaitForSeconds (2f);
		}
	}
}
