/*
 * Holds one recipe: ingredient names and per-batch amounts at matching indexes, plus the yield of
 * one batch. CraftOn sends it to the food view when it is tagged "Food" and to the general view
 * otherwise. FindCraftName takes the display name from the matching icon's Info text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftScript : MonoBehaviour
{
    public string[] NameOfIngredient;
    public int[] NumberOfIngredient;
    public int NumberOfItem;
    private string RecepieInfo;
	
    PlayerController P;

    public string CraftName;

	void Start()
	{
		P = GameObject.Find ("FPSController").GetComponent<PlayerController> ();
	}

    public void CraftOn()
    {
        
        if (this.tag == "Food")
        {            
            P.CraftFoodContr.ViewCraft(this);
        }
        else
        {
            P.CraftContr.ViewCraft(this);
        }
    }

    public void FindCraftName()
    {
        P = GameObject.Find("FPSController").GetComponent<PlayerController>();
  
        GameObject GO = null;
        for (int i = 0; i < P.Icons.Length; i++)
        {
            if (P.Icons[i].name == "Icon_" + this.name)
            {
                GO = P.Icons[i];
                break;
            }
        }
        CraftName = GO.transform.FindChild("Info").GetComponent<Text>().text;
        
    }

}
