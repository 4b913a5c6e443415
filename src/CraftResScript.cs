/*
 * Shows, through the CraftController, the first recipe whose object name equals this object's
 * name.
 */
using UnityEngine;

public class CraftResScript : MonoBehaviour
{
    public CraftController CC;

    public void OpenThisCraftObject()
    {
        for (int i = 0; i < CC.AllCraftScript.Count; i++)
        {
            if (CC.AllCraftScript[i].name == this.name)
            {
                CC.ViewCraft(CC.AllCraftScript[i]);
                break;
            }
        }
    }
}
