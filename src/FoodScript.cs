/*
 * Holds the food, water and health amounts set on a food object.
 */
using UnityEngine;

public class FoodScript : MonoBehaviour
{
    public int ResFood;
    public int ResWater;
    public int ResHP;
}
