using UnityEngine;

public class PassengerExitAI : MonoBehaviour {
	public float speed;
	public string targetTagName;
	Transform target;
	Animator m_animatorObj;

	/// <summary>
	/// Awake runs before Start, so the speed of 1 is always replaced by 2; the target tag is forced
	/// to "Hardle".
	/// </summary>
	void Awake(){
		speed = 1f;
		targetTagName = "Hardle";
	}
	void Start () {
		m_animatorObj = transform.GetChild (0).GetComponent<Animator> ();
		speed = 2;
		target = GameObject.FindGameObjectWithTag (targetTagName).transform;
		m_animatorObj.SetBool ("IsParked", true);
	}
	void Update () {
		var targetRotation = Quaternion.LookRotation (target.position - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 6f);
		transform.Translate (0, 0, Time.deltaTime * speed);
		// Calling this every frame schedules one more destroy each time; the first of them removes
		// the object 6 s after its first frame.
		Destroy (this.gameObject, 6f);
	}
}
