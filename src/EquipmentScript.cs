/*
 * Fills an equipment component's name, slot and stats from a fixed table keyed by item name;
 * SetParametre is the only code here that writes them. Each case sets a slot string, combat or
 * protection values and the use flags that say what the item can work on, and marks the item as
 * not on the player.
 */
using UnityEngine;

public class EquipmentScript : MonoBehaviour
{
    public string EName;
    public string ESlot;
    public int EAttack;
    public int EProtection;
    public float EEndurance;
    public int ESpid;
    public float EDistance;

    /// <summary>
    /// Only assigned for armour, shields, knives, axes, the kirk, club, pikes and torch; bows,
    /// crossbows, arrows, bolts and Boutle leave it unchanged.
    /// </summary>
    public int EDurability;

    /// <summary>
    /// Cleared by every named case, so a freshly configured item starts off the player.
    /// </summary>
    public bool OnPlayer;

    /// <summary>
    /// These four flags are only ever set to true here, never cleared.
    /// </summary>
    public bool IsForTree;//Для дерева
    public bool IsForStone;//Для камня
    public bool IsForCorpse;//Для трупа
    public bool IsForAttack;//Обычная атака

    /// <summary>
    /// Only the fields named in the matching case are written; the rest keep whatever they held,
    /// which on a fresh component is zero or false. An unknown name sets only EName.
    /// </summary>
    public void SetParametre(string name)
    {
        EName = name;
        switch (name)
        {
            // Right-arm item with no stats or flags assigned.
            case "Boutle":
                ESlot = "RightArm";
                OnPlayer = false;
                break;
            // Armour cases set only protection and durability in the Head, Body, HightLeg or
            // BottomLeg slot, and bone and iron outrank leather, e.g. IronCoat gives 8 protection
            // and 370 durability against LeatherCoat's 5 and 200.
            case "LeatherCoat":
                ESlot = "Body";
                EDurability = 200;
                EProtection = 5;
                OnPlayer = false;
                break;
            case "LeatherShoes":
                ESlot = "BottomLeg";
                EDurability = 160;
                EProtection = 2;
                OnPlayer = false;
                break;
            case "LeatherPants":
                ESlot = "HightLeg";
                EDurability = 160;
                EProtection = 4;
                OnPlayer = false;
                break;
            case "LeatherHelmet":
                ESlot = "Head";
                EDurability = 160;
                EProtection = 3;
                OnPlayer = false;
                break;
            case "BoneHelmet":
                ESlot = "Head";
                EDurability = 320;
                EProtection = 6;
                OnPlayer = false;
                break;
            case "BoneCoat":
                ESlot = "Body";
                EDurability = 300;
                EProtection = 7;
                OnPlayer = false;
                break;
            case "BoneShoes":
                ESlot = "BottomLeg";
                EDurability = 220;
                EProtection = 4;
                OnPlayer = false;
                break;
            case "BonePants":
                ESlot = "HightLeg";
                EDurability = 230;
                EProtection = 5;
                OnPlayer = false;
                break;
            case "IronHelmet":
                ESlot = "Head";
                EDurability = 350;
                EProtection = 7;
                OnPlayer = false;
                break;
            case "IronCoat":
                ESlot = "Body";
                EDurability = 370;
                EProtection = 8;
                OnPlayer = false;
                break;
            case "IronShoes":
                ESlot = "BottomLeg";
                EDurability = 320;
                EProtection = 5;
                OnPlayer = false;
                break;
            case "IronPants":
                ESlot = "HightLeg";
                EDurability = 290;
                EProtection = 6;
                OnPlayer = false;
                break;
            // Shields put their value in EAttack, not EProtection, and carry no use flags.
            case "WoodShield":
                ESlot = "LeftArm";
                EAttack = 20;
                EDurability = 20;
                OnPlayer = false;
                break;
            case "BoneShield":
                ESlot = "LeftArm";
                EAttack = 30;
                EDurability = 20;
                OnPlayer = false;
                break;
            // Knives can attack, and they are the only items marked for corpses.
            case "StoneKnife":
                ESlot = "RightArm";
                EAttack = 20;
                EDistance = 20;
                EDurability = 15;
                OnPlayer = false;
                IsForAttack = true;
                IsForCorpse = true;
                break;
            case "BoneKnife":
                ESlot = "RightArm";
                EAttack = 30;
                EDistance = 20;
                EDurability = 25;
                OnPlayer = false;
                IsForAttack = true;
                IsForCorpse = true;
                break;
            // Axes are the only tree tools; StoneKirk below is the only stone tool.
            case "StoneAxe":
                ESlot = "RightArm";
                EAttack = 50;
                EDistance = 20;
                EDurability = 100;
                OnPlayer = false;
                IsForTree = true;
                IsForAttack = true;
                break;
            case "BoneAxe":
                ESlot = "RightArm";
                EAttack = 60;
                EDistance = 20;
                EDurability = 200;
                OnPlayer = false;
                IsForTree = true;
                IsForAttack = true;
                break;
            case "StoneKirk":
                ESlot = "RightArm";
                EAttack = 50;
                EDistance = 20;
                EDurability = 100;
                OnPlayer = false;
                IsForStone = true;
                IsForAttack = true;
                break;
            // Club and pikes are pure weapons; pikes reach 30, against 20 for the other melee
            // items.
            case "BoneClub":
                ESlot = "RightArm";
                EAttack = 80;
                EDistance = 20;
                EDurability = 400;
                OnPlayer = false;
                IsForAttack = true;
                break;
            case "StonePike":
                ESlot = "RightArm";
                EAttack = 120;
                EDistance = 30;
                EDurability = 200;
                OnPlayer = false;
                IsForAttack = true;
                break;
            case "BonePike":
                ESlot = "RightArm";
                EAttack = 130;
                EDistance = 30;
                EDurability = 400;
                OnPlayer = false;
                IsForAttack = true;
                break;
            // Two-handed ranged weapons: bows reach farther and crossbows hit harder, e.g. WoodBow
            // has 50 attack at 100 distance against WoodCrossbow's 130 at 60.
            case "WoodBow":
                ESlot = "BothArms";
                EAttack = 50;
                EDistance = 100;
                OnPlayer = false;
                IsForAttack = true;
                break;
            case "BoneBow":
                ESlot = "BothArms";
                EAttack = 70;
                EDistance = 130;
                OnPlayer = false;
                IsForAttack = true;
                break;
            case "WoodCrossbow":
                ESlot = "BothArms";
                EAttack = 130;
                EDistance = 60;
                OnPlayer = false;
                IsForAttack = true;
                break;
            case "BoneCrossbow":
                ESlot = "BothArms";
                EAttack = 150;
                EDistance = 60;
                OnPlayer = false;
                IsForAttack = true;
                break;
            // Ammunition only takes the Quiver slot.
            case "Arrow":
                ESlot = "Quiver";
                OnPlayer = false;
                break;
            case "Bolt":
                ESlot = "Quiver";
                OnPlayer = false;
                break;
            // The torch counts as a weak one-handed weapon with only 5 durability.
            case "Torch":
                ESlot = "RightArm";
                EAttack = 30;
                EDurability = 5;
                EDistance = 30;
                OnPlayer = false;
                IsForAttack = true;
                break;
            default:
                break;
        }
    }
}
