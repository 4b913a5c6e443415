/*
 * Records whether a wardrobe is open; FurnitureController flips it when animating.
 */
using UnityEngine;

public class WardrobeScript : MonoBehaviour 
{
    public bool IsOpen;
}
