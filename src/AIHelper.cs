/*
 * Forwards a call from this child object to SetDamage on the AINavMesh component of its parent.
 */
using UnityEngine;

public class AIHelper : MonoBehaviour {

	void SetDamageHelper () {

		transform.parent.GetComponent<AINavMesh>().SetDamage (); 
	}
}
