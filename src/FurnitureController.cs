/*
 * Handles the player's use of furniture: a clicked object's name selects a chest, wardrobe, bed or
 * chair, and the matching part becomes CurrentObject, which the later stand-up, sleep-end and
 * chest calls all read. Sitting or lying hides the player and interface and switches to a camera
 * on that part. Sleeping runs the game ten times faster and counts the slider down by one each
 * in-game hour until the rest ends, restoring health and capping food and water. Chest windows are
 * filled by moving old icons back to the player's icon holder and redrawing both grids through
 * PlayerController.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FurnitureController : MonoBehaviour 
{
    public List<ChestScript> AllChest = new List<ChestScript>();

    public PlayerController P;
    public GameObject Interface;
    private TimeGame TG;
    public GameObject StandUp;
    public GameObject StandUpC;//стать со стула
    /// <summary>
    /// The part chosen by the last AnimateFurniture call; it must be set before the stand-up,
    /// sleep-end and chest methods run, because they use it or its parent.
    /// </summary>
    private GameObject CurrentObject;

    public GameObject SkipTime;
    public GameObject SkipButton;
    public GameObject SkipSleepButton;
    public Slider SkipSlider;
    public Text SkipHour;

    public Text SleepText;
    public Text StandText;
    public Text Stand2Text;
    public Text SkipText;

    /// <summary>
    /// True while sleeping; Update watches the in-game hour only then.
    /// </summary>
    private bool IsSkipTime;
    /// <summary>
    /// The hour last seen by Update, so that only one slider step is taken per hour change.
    /// </summary>
    private int OldHour;

    //Для сундуков
    public GameObject ChestWindow;
    public GameObject ChestInventory;
    public GameObject Chest;
    /// <summary>
    /// These point to the open chest's own dictionary and list, not copies, so changes made through
    /// them change the chest's contents.
    /// </summary>
    public Dictionary<string, int> ChestObjects;//Список предметов
    public List<GameObject> ChestEquipment;//Список снаряжения

	void Start ()
    {
        // TimeGame must sit on this same object.
        TG = GetComponent<TimeGame>();
	}

    void Update ()
    {
	    if (IsSkipTime)
        {
            // Example: a slider at 3 when sleep starts reads 2 after the first hour change and 1
            // after the second, and the third change ends the sleep.
            if (OldHour!=TG.IHour)
            {
                if (SkipSlider.value>1)
                {
                    SkipSlider.value--;
                    ChangeSkipTime();
                    OldHour = TG.IHour;
                }
                else
                {
                    EndSkipTime();
                }
            }
        }
	}

    //Анимация мебели
    public void AnimateFurniture (GameObject G)
    {
        // Stays null for unlisted names, and then no furniture action runs, since an unlisted name
        // matches no case below.
        GameObject Anim=null;
        string NameA = G.name;
        // The box and the chest root both resolve to the lid, whose parent must carry the
        // ChestScript, Animator and AudioSource that OpenChest uses.
        if (G.name=="ChestBox"||G.name=="Chest")
        {
            NameA = "Chest";
            Anim = G.transform.FindChild("ChestTop").gameObject;
        }
        switch (G.name)
        {
            case "ChestTop":
                NameA = "Chest";
                Anim = G;
                break;
            case "Wardrobe":
                NameA = "Wardrobe";
                Anim = G;
                break;
            // Box and door parts animate their parent, the wardrobe root with the WardrobeScript
            // and Animator.
            case "WardrobeBox":
                NameA = "Wardrobe";
                Anim = G.transform.parent.gameObject;
                break;
            case "Wardrobedoor1":
                NameA = "Wardrobe";
                Anim = G.transform.parent.gameObject;
                break;
            case "Wardrobedoor2":
                NameA = "Wardrobe";
                Anim = G.transform.parent.gameObject;
                break;
            case "Wardrobedoor3":
                NameA = "Wardrobe";
                Anim = G.transform.parent.gameObject;
                break;
            // The first child holds the camera and listener used while lying or sitting; the sound
            // plays from the furniture itself.
            case "Bed":
                NameA = "Bed";
                Anim = G.transform.GetChild(0).gameObject;
                break;
            case "Chair":
                NameA = "Chair";
                Anim = G.transform.GetChild(0).gameObject;
                break;
  
        }
        CurrentObject = Anim;
        switch (NameA)
        {
            case "Chest":
                OpenChest();
                break;
            case "Wardrobe":
                WardrobeScript WS = Anim.GetComponent<WardrobeScript>();
                Animator A = Anim.GetComponent<Animator>();
                // The Animator may have been switched off by StopAnim, so it is enabled before
                // playing.
                A.enabled = true;
                if (WS.IsOpen)
                {
                    A.Play("WardrobeClose");
                }
                else
                {
                    A.Play("WardrobeOpen");
                }
                // The flag flips after the play call, so the next click plays the opposite clip.
                WS.IsOpen = !WS.IsOpen;
                Anim.GetComponent<AudioSource>().Play();
                break;
            case "Bed":
                // Using the bed while already lying, with the player hidden, ends the rest
                // instead.
                if (P.gameObject.activeSelf)
                {
                    P.gameObject.SetActive(false);
                    Interface.SetActive(false);
                    Anim.GetComponent<Camera>().enabled = true;
                    Anim.GetComponent<AudioListener>().enabled = true;
                    SkipTime.SetActive(true);
                    StandUp.SetActive(true);
                    Anim.transform.parent.GetComponent<AudioSource>().Play();
                }
                else
                {
                    EndSkipTime();
                }
                break;
            case "Chair":
                if (P.gameObject.activeSelf)
                {
                    P.gameObject.SetActive(false);
                    Interface.SetActive(false);
                    Anim.GetComponent<Camera>().enabled = true;
                    Anim.GetComponent<AudioListener>().enabled = true;
                    Anim.transform.parent.GetComponent<AudioSource>().Play();
                    StandUpC.SetActive(true);
                }
                break;
        }
    }

    public void StandUpChair()
    {
        P.gameObject.SetActive(true);
        Interface.SetActive(true);
        CurrentObject.GetComponent<Camera>().enabled = false;
        CurrentObject.GetComponent<AudioListener>().enabled = false;
        StandUpC.SetActive(false);
        CurrentObject.transform.parent.GetComponent<AudioSource>().Play();
    }
    //Закрываем окно со значениями сна
    public void CloseSkipTime()
    {
        SkipTime.SetActive(false);
    }

    //Поле выбора времени сна
    public void ChangeSkipTime()
    {
        SkipHour.text = "" + SkipSlider.value;
    }

    //Начать сон
    public void StartSkipTime()
    {
        OldHour = TG.IHour;
        IsSkipTime = true;
        // The game runs ten times faster until EndSkipTime restores a scale of 1.
        Time.timeScale = 10;
        SkipButton.SetActive(false);
        if (MyAppodeal.statusRewardedVideo())
        {
            SkipSleepButton.SetActive(true);
        }
        // The slider is locked because Update now uses its value as the hours left.
        SkipSlider.interactable = false;
        P.IsSleep = true;
    }

    //Закончить сон
    public void EndSkipTime()
    {
        IsSkipTime = false;
        Time.timeScale = 1;
        P.gameObject.SetActive(true);
        Interface.SetActive(true);
        CurrentObject.GetComponent<Camera>().enabled = false;
        CurrentObject.GetComponent<AudioListener>().enabled = false;
        SkipTime.SetActive(false);
        SkipSleepButton.SetActive(false);
        SkipButton.SetActive(true);
        SkipSlider.interactable = true;

        // Resting restores full health, but food and water above 50 drop to 50; e.g. FOOD 80
        // becomes 50 while 30 stays 30.
        P.HP = 100;
        if (P.FOOD>50)
        {
            P.FOOD = 50;
        }
        if (P.WATER>50)
        {
            P.WATER = 50;
        }
        P.PlayerInter.ShowProgress();
        P.IsSleep = false;
        StandUp.SetActive(false);
        CurrentObject.transform.parent.GetComponent<AudioSource>().Play();
    }

    //Переход во время сна за рекламу
    public void SkipSleepFunc()
    {
        P.ShowVideo();
        // Jumps the clock forward by the slider hours and wraps past midnight once, e.g. hour 20
        // plus 8 gives 28, stored as 4.
        TG.IHour += (int)SkipSlider.value;
        if (TG.IHour >= 24)
        {
            TG.IHour -= 24;
        }
        TG.SetWorld();
        EndSkipTime();
    }

    //===========Инвентарь для сундука===============//

    //Открываем сундук
    public void OpenChest()
    {
        ChestObjects = CurrentObject.transform.parent.GetComponent<ChestScript>().ChestObjects;
        ChestEquipment = CurrentObject.transform.parent.GetComponent<ChestScript>().ChestEquipment;
        Animator A = CurrentObject.transform.parent.GetComponent<Animator>();
        A.enabled = true;
        A.Play("OpenChest");
        CurrentObject.transform.parent.GetComponent<AudioSource>().Play();
        ChestWindow.SetActive(true);
        ShowChest();
    }

    //Показываем предметы из сундука
    public void ShowChest()
    {
        // Icons left in slots from an earlier view go back to the player's icon holder, so each
        // slot is empty before redrawing.
        for (int i = 0; i < ChestInventory.transform.childCount; i++)
        {
            if (ChestInventory.transform.GetChild(i).childCount>0)
            {
                ChestInventory.transform.GetChild(i).GetChild(0).SetParent(P.InventoryIcon.transform);
            }
            
        }
        for (int i = 0; i < Chest.transform.childCount; i++)
        {
            if (Chest.transform.GetChild(i).childCount>0)
            {
                Chest.transform.GetChild(i).GetChild(0).SetParent(P.InventoryIcon.transform);
            }
            
        }
        // The player's side gets the player's resources and equipment, and the chest's side gets
        // the open chest's.
        P.ShowResourse(P.PlayerObjects, ChestInventory);
        P.ShowResourse(ChestObjects, Chest);

        P.ShowEquipmentForChest(P.Equipment, ChestInventory);
        P.ShowEquipment(ChestEquipment, Chest);
        // Hides the regular in-game inventory while the chest window is shown.
        P.InventoryInGame.SetActive(false);
    }

    //Закрывает сундук
    public void CloseChest()
    {
        for (int i = 0; i < ChestInventory.transform.childCount; i++)
        {
            Transform T = ChestInventory.transform.GetChild(i);
            if (T.childCount > 0)
            {
                T.GetChild(0).transform.SetParent(P.InventoryIcon.transform);
            }
        }
        // The lid's parent holds the chest Animator, which is re-enabled in case it was switched
        // off.
        Animator A = CurrentObject.transform.parent.GetComponent<Animator>();
        A.enabled = true;
        A.Play("CloseChest");
        ChestWindow.SetActive(false);
        P.PlayerInter.Back.SetActive(false);
        P.InventoryInGame.SetActive(true);
        P.OpenInventoryInGame();
    }
}
