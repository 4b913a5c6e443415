/*
 * Stores one chest's resource counts by name and its equipment objects; StopAnim switches off its
 * Animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChestScript : MonoBehaviour 
{
    public Dictionary<string, int> ChestObjects = new Dictionary<string, int>();
    public List<GameObject> ChestEquipment = new List<GameObject>();

    public void StopAnim()
    {
        GetComponent<Animator>().enabled = false;
    }
}
