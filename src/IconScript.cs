/*
 * Reacts to clicks and presses on an item icon through a shared PlayerController P, choosing an
 * action from which windows are open. With the chest window open, ImOn moves the item between the
 * player's and the chest's stores. In the inventory, a first click on equipped gear shows P's
 * single Remove marker and sets the remove flag, and the next click unequips it; other items are
 * selected with P.Frame. With no window open, an icon docked in a GameSlot is used, and with the
 * chooser open the icon is put into the chosen slot. ImOut resets the remove flag, and ImPress and
 * ImNotPress start and stop a timer held on P.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class IconScript : MonoBehaviour
{

    /// <summary>
    /// Set by the first ImOn on equipped gear and read by the next one to decide whether to
    /// unequip; ImOut and RemoveIcons clear it.
    /// </summary>
    private bool remove = false;

    /// <summary>
    /// Copy of the Remove marker shown on a second hand slot for two-handed gear; ImOut and the
    /// unequip paths destroy it.
    /// </summary>
    private GameObject SecondRemove;

    public GameObject InGameIcon = null;

    public PlayerController P;

    public int EquipmentCount;


    //Вызов соответсвующего метода при нажатии на иконку
    public void ImOn()
    {

        // ImOut sets this flag on P back to false.
        P.SomeIcone = true;

        // One Remove marker is shared by every icon and moved under whichever icon is armed.
        Transform removeIcon = P.Remove.transform;

        P.PrintInfo(gameObject);

        if (P.FurContr.ChestWindow.activeSelf)
        {
			MoveToChest();
        }
        else
        {
            if (P.Inventory.activeSelf && tag != "NewGameIcon")
            {
                if (name != "SecondIcon")
                {
                    // Second click on armed gear: unequip it.
                    if (remove)
                    {
                        // Two-handed gear also fills the left hand's SecondIcon slot, so that
                        // placeholder and its marker copy go too.
                        if (tag == "BothArms")
                        {
                            Destroy(SecondRemove);
                            Destroy(P.SecondIcon);
                        }


                        GetComponent<EquipmentScript>().OnPlayer = false;

                        if (tag == "BothArms" || tag == "LeftArm" || tag == "RightArm")
                        {
                            P.ArmSc.OutArm();
                        }
                        removeIcon.gameObject.SetActive(false);
                        // Puts the hidden shared marker back under PlayerWindow, so it no longer
                        // moves with this icon.
                        removeIcon.SetParent(P.PlayerWindow.transform);
                        remove = false;
                        P.WeaponOnHand = null;
                        P.ShowQuiverArrow();
                        P.OpenInventory();
                    }
                    // OnPlayer was just cleared if the item was unequipped above, so that case
                    // goes to the else branch and selects the item with the frame.
                    if (GetComponent<EquipmentScript>() != null && GetComponent<EquipmentScript>().OnPlayer)
                    {
                        if (tag == "BothArms")
                        {

                            // Two-handed gear gets a copy of the marker on the LeftArm/SecondIcon
                            // slot, so both hands show it.
                            SecondRemove = Instantiate(removeIcon.gameObject);

                            Transform parent = P.PlayerWindow.transform.Find("LeftArm/SecondIcon");

                            SecondRemove.transform.SetParent(parent);

                            SecondRemove.transform.position = parent.position;

                            SecondRemove.SetActive(true);



                            SecondRemove.name = "RemoveClone";

                            // SetParent keeps the world scale, which can change the local scale;
                            // resetting it to 1 gives the copy the same size as its new parent.
                            SecondRemove.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        }



                        removeIcon.gameObject.SetActive(true);
                        // The position is set before parenting, so the world position is kept and
                        // the marker sits on this icon.
                        removeIcon.position = transform.position;
                        removeIcon.SetParent(transform);
                        remove = true;


                    }
                    else
                    {
                        // Items that are not equipped are only marked as the current object, with
                        // P.Frame moved onto them.
                        P.CurrentObject = gameObject;
                        P.Frame.SetActive(true);
                        P.Frame.transform.position = transform.position;
                        P.Frame.transform.SetParent(transform);

                    }

                }
                else
                {
                    // The SecondIcon placeholder works on the real two-handed item, the first
                    // child of the RightArm slot.
                    Transform weapon = P.PlayerWindow.transform.Find("RightArm").GetChild(0);

                    if (remove)
                    {
                        // The copy named "RemoveClone" was put on that weapon by the else-if
                        // branch below, during the first click on the placeholder.
                        Destroy(weapon.transform.FindChild("RemoveClone").gameObject);

                        weapon.GetComponent<EquipmentScript>().OnPlayer = false;

                        removeIcon.gameObject.SetActive(false);
                        removeIcon.SetParent(P.PlayerWindow.transform);
                        remove = false;
                        P.OpenInventory();
                        P.WeaponOnHand = null;
                        Destroy(P.SecondIcon);
                    }
                    else if (GetComponent<EquipmentScript>() != null && GetComponent<EquipmentScript>().OnPlayer)
                    {

                        SecondRemove = Instantiate(removeIcon.gameObject);

                        SecondRemove.transform.SetParent(weapon);

                        SecondRemove.transform.position = weapon.position;

                        SecondRemove.SetActive(true);

                        SecondRemove.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        removeIcon.gameObject.SetActive(true);
                        SecondRemove.name = "RemoveClone";
                        removeIcon.position = transform.position;
                        removeIcon.SetParent(transform);
                        remove = true;
                    }
                }
            }
            // Neither the inventory nor the chooser is open: the icon acts as a quick-use slot.
            if (!P.ChooseEquipment.activeSelf && !P.Inventory.activeSelf)
            {
                if (InGameIcon != null && transform.parent.name == "GameSlot")
                {
                    if (name == "Icon_Boutle")
                    {
                        P.CurrentObject = gameObject;
                        // An "Icon_Boutle" that is not on the player goes through the general use
                        // path; one that is goes through UseBoutle.
                        if (!GetComponent<EquipmentScript>().OnPlayer)
                        {
                            P.UseObject();
                            P.OpenInventoryInGame();
                        }
                        else
                            P.UseBoutle();
                        P.CurrentObject = null;
                    }
                    else
                    {
                        // Snaps the icon back onto its slot, then toggles OnPlayer before the use.
                        SetInGameIcon();

                        if (GetComponent<EquipmentScript>() != null)
                            GetComponent<EquipmentScript>().OnPlayer = !GetComponent<EquipmentScript>().OnPlayer;
                        P.CurrentObject = gameObject;
                        P.UseObject();
                        P.OpenInventoryInGame();
                        P.CurrentObject = null;
                    }

                }
                else
                {
                    InGameIcon = null;
                }
            }
            // The chooser is open: this inventory icon goes into the slot where ImPress left
            // P.ChooseIcon.
            if (P.ChooseEquipment.activeSelf && transform.parent.name != "GameSlot")
            {
                Transform parent = P.ChooseIcon.transform.parent;

                Transform inventoryIcon = P.Inventory.transform.FindChild("InventoryIcon");


                // Every other icon in the chosen slot returns to the inventory so the slot holds
                // only this one; the chooser marker itself stays. The loop runs from the end, as
                // each icon moved out shifts the ones after it.
                for (int i = parent.childCount - 1; i >= 0; i--)
                {
                    if (parent.GetChild(i).name != "ChooseIcon")
                    {
                        parent.GetChild(i).GetComponent<IconScript>().InGameIcon = null;
                        parent.GetChild(i).SetParent(inventoryIcon);
                    }
                }
                // The slot becomes this icon's InGameIcon, so SetInGameIcon can move the icon into
                // it.
                InGameIcon = parent.gameObject;

                SetInGameIcon();



                // Both methods are called, and the one matching the inventory's current open or
                // closed state is called last.
                if (P.Inventory.activeSelf)
                {
                    P.CloseInventory();
                    P.OpenInventory();

                }
                else
                {
                    P.OpenInventory();
                    P.CloseInventory();
                }
            }
        }
    }



    /// <summary>
    /// InGameIcon must be set. The icon takes the slot's position, then its parent, then the slot's
    /// local scale.
    /// </summary>
    public void SetInGameIcon()
    {
        transform.position = InGameIcon.transform.position;
        transform.SetParent(InGameIcon.transform);
        transform.localScale = InGameIcon.transform.localScale;

    }

    /// <summary>
    /// Unequips this icon's gear as ImOn's second click does, but it does not release the arm or
    /// clear WeaponOnHand. It also hides the selection frame.
    /// </summary>
    public void RemoveIcons()
    {
        Transform removeIcon = P.Remove.transform;

        if (tag == "BothArms")
        {
            Destroy(SecondRemove);
            Destroy(P.SecondIcon);
        }


        GetComponent<EquipmentScript>().OnPlayer = false;

        removeIcon.gameObject.SetActive(false);
        removeIcon.SetParent(P.PlayerWindow.transform);
        remove = false;


        if (P.Inventory.activeSelf)
        {
            P.CloseInventory();
            P.OpenInventory();

        }
        else
        {
            P.OpenInventory();
            P.CloseInventory();
        }

        P.Frame.SetActive(false);

    }

    /// <summary>
    /// Leaving the icon cancels a pending remove and drops the second-hand marker; the placeholder
    /// also drops its clone markers.
    /// </summary>
    public void ImOut()
    {
        remove = false;

        P.SomeIcone = false;

        P.Remove.SetActive(false);

        if (name == "SecondIcon")
        {
            if (transform.FindChild("RemoveClone") != null)
                Destroy(transform.FindChild("RemoveClone").gameObject);
        }

        Destroy(SecondRemove);



    }

    public void ImPress()
    {
        // Works only with no window open. It puts the chooser marker into the pressed icon's slot
        // and restarts P's timer from zero.
        if (!P.ChooseEquipment.activeSelf && !P.Inventory.activeSelf)
        {
            GameObject Choose = P.ChooseIcon;
            Choose.transform.position = transform.position;
            Choose.transform.SetParent(transform.parent);
            P.TimerOpenChooseWindow = 0;
            P.StartTimerOpenChooseWindow = true;
        }

    }

    /// <summary>
    /// Stops the timer that ImPress started.
    /// </summary>
    public void ImNotPress()
    {
        P.StartTimerOpenChooseWindow = false;
    }

    
	/// <summary>
	/// The first matching store decides the move: player stacks, then player gear, then chest
	/// stacks, then chest gear. If a move does not fit, nothing happens.
	/// </summary>
	public void MoveToChest()
    {
		string key = string.Empty;
            // The stack key is the name without its first five characters, so "Icon_Apple" gives
            // "Apple"; a name of five characters or fewer gives an empty key.
            for (int i = 5; i < gameObject.name.Length; i++)
            {
                key += gameObject.name[i];
            }
            if (P.PlayerObjects.ContainsKey(key))
            {
                // The chest holds 20 entries, distinct stacks plus pieces of gear; adding to an
                // existing stack takes no new room.
                if(P.FurContr.ChestObjects.ContainsKey(key) || P.FurContr.ChestObjects.Count + P.FurContr.ChestEquipment.Count < 20)
                {
                    print("ObjIn");
                    // Moving a stack adds its whole count to any stack already there, and the key
                    // is removed from the source.
                    if (P.FurContr.ChestObjects.ContainsKey(key))
                        P.FurContr.ChestObjects[key] += P.PlayerObjects[key];
                    else
                        P.FurContr.ChestObjects.Add(key, P.PlayerObjects[key]);
                    P.PlayerObjects.Remove(key);
                    P.FurContr.ShowChest();
                }
            }
            else if (P.Equipment.Contains(gameObject))
            {
                print("EqIn");
                // Each piece of gear takes one of the chest's 20 entries.
                if(P.FurContr.ChestObjects.Count + P.FurContr.ChestEquipment.Count < 20)
                {
                    P.FurContr.ChestEquipment.Add(gameObject);
                    P.Equipment.Remove(gameObject);
                    P.FurContr.ShowChest();
                }
            }
            else if (P.FurContr.ChestObjects.ContainsKey(key))
            {
                print("ObjOut");
                // Taking a stack out has no capacity check on the player side.
                if (P.PlayerObjects.ContainsKey(key))
                    P.PlayerObjects[key] += P.FurContr.ChestObjects[key];
                else
                    P.PlayerObjects.Add(key, P.FurContr.ChestObjects[key]);
                P.FurContr.ChestObjects.Remove(key);
                P.FurContr.ShowChest();
            }
            else if (P.FurContr.ChestEquipment.Contains(gameObject))
            {
                print("EqOut");
                // The chest never holds more than its 20 entries, so gear can always be taken out.
                if (P.FurContr.ChestObjects.Count + P.FurContr.ChestEquipment.Count <= 20)
                {
                    P.Equipment.Add(gameObject);
                    P.FurContr.ChestEquipment.Remove(gameObject);
                    P.FurContr.ShowChest();
                }
            }
	}
}
