/*
 * Holds four patrol points and a home transform, with no behaviour of its own.
 */
using UnityEngine;

public class AnimalPositionScript : MonoBehaviour {

	public UnityEngine.Transform[] targets = new UnityEngine.Transform[4]; 
	
	public Transform home;
}
