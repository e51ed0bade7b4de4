/*
 * When a Player-tagged collider enters its trigger, the log's Rigidbody becomes physics-driven for
 * ten seconds and then turns kinematic again.
 */
using UnityEngine;

public class WoodLogController : MonoBehaviour {

	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag.Equals ("Player")) {
			GetComponent<Rigidbody> ().isKinematic = false;
			Invoke ("setKinematic", 10f);
		}
	}
	void setKinematic()
	{
		this.GetComponent<Rigidbody> ().isKinematic = true;
	}
}
