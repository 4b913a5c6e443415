/*
 * Keeps a list of objects inside this object's trigger. An object is added on entry only if its
 * tag is in P.ObjectsTag, and any object is removed on exit. IfHaveNearTargets hands the nearest
 * one to P.FindSomething.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSphere : MonoBehaviour {

	public PlayerController P;
	public List<GameObject> NearTargets = new List<GameObject>();

	void OnTriggerEnter (Collider other) {
		if (System.Array.IndexOf(P.ObjectsTag, other.tag) >= 0)
			NearTargets.Add(other.gameObject);
	}

	void OnTriggerExit (Collider other) {
		NearTargets.Remove(other.gameObject);
	}

	public void IfHaveNearTargets () {
		// Destroyed objects compare equal to null, so they are dropped before the distances are
		// measured.
		NearTargets.RemoveAll(go => go == null);
		GameObject nearest = null;
		foreach (GameObject go in NearTargets)
			if (nearest == null || Vector3.Distance(transform.position, go.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
				nearest = go;
		if (nearest != null)
			P.FindSomething(nearest);
	}
}
