/*
 * Walks a waiting passenger toward the object tagged targetTagName once the static isBusArrive
 * flag is set, turning smoothly, and hides the passenger when it touches that target. The flag is
 * shared by all passengers; each Start clears it, and RayCastControllerScript sets it at a parking
 * stop.
 */
using UnityEngine;

public class PassengerEnterAI : MonoBehaviour {
	public float speed;
	Animator m_animatorObj;
	public static bool isBusArrive;
	public string targetTagName;


	static PassengerEnterAI instance;
	Transform target;

	void Start () {
		instance = this;
		speed = 2;
		target = GameObject.FindGameObjectWithTag (targetTagName).transform;
		isBusArrive = false;
		m_animatorObj = transform.GetChild (0).GetComponent<Animator> ();
	}
	void Update () {
		if (isBusArrive) {
			m_animatorObj.SetBool ("IsParked", true);
			var targetRotation = Quaternion.LookRotation (target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 6f);
			transform.Translate (0, 0, Time.deltaTime * speed);

		}		
	}
	void OnTriggerEnter(Collider other)
	{
		
		if (other.GetComponent<Collider> ().tag == targetTagName) {
			transform.gameObject.SetActive (false);
		}
	}
}
