/*
 * Runs the food cooking window, where a recipe is chosen and its ingredients are shown against the
 * counts in P.PlayerObjects. A batch multiplier can be set, and a timed cook adds the result to
 * those counts. Instantiate must run first, as it caches the progress bar images and fills the
 * list of resource names. Choosing a recipe goes through ViewCraft, which stores it in NextCraft
 * and lays out its slots through IsCraftActive. StartCraft copies NextCraft into CurrentCraft and
 * sets TimerStart. Update then fills the bar and at 100 calls Craft, which checks and takes the
 * ingredients, grants the items and redraws the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftFoodController : MonoBehaviour
{
    public PlayerController P;
    public bool IsCraftOpen = false;

    [Header("Крафт:")]
    public GameObject CraftWindow;
    [Header("Крафт:")]
    public GameObject CraftButton;
    [Header("Крафт:")]
    public GameObject SkipButton;
    public GameObject CraftResurse;
    public GameObject CraftCook;
    public GameObject PlusBtn;
    public GameObject MinusBtn;
    /// <summary>
    /// Batch multiplier applied to every ingredient amount, to the item yield and to the cook time.
    /// PlusCraft keeps it at 1 or more, and ViewCraft resets it to 1.
    /// </summary>
    public int CraftCount = 1;

    public GameObject CraftResult;
    /// <summary>
    /// Six ingredient slots in three layouts: slot 0 for one ingredient, slots 1-2 for two, slots
    /// 3-5 for three. CraftSlotText uses the same indexes.
    /// </summary>
    public GameObject[] CraftSlot;
    public Text[] CraftSlotText;
    public GameObject CraftRes;
    public GameObject CraftResScroll;
    /// <summary>
    /// The recipe being cooked. StartCraft copies it from NextCraft, and Craft reads it when the
    /// bar fills.
    /// </summary>
    public CraftScript CurrentCraft;
    /// <summary>
    /// The recipe last shown by ViewCraft. It stays fixed during a cook because ViewCraft does
    /// nothing while TimerStart is set.
    /// </summary>
    public CraftScript NextCraft;
    private GameObject CraftResourse;
    public Text ResultText;
    public Text CraftButtonText;
    /// <summary>
    /// True from StartCraft until Update reaches 100 progress. While it is set, OpenCraft and
    /// ViewCraft leave the displayed recipe untouched.
    /// </summary>
    private bool TimerStart;
    /// <summary>
    /// Starts empty, so the first OpenCraft falls into the default case of OpenCraftTab and shows
    /// the cook panel.
    /// </summary>
    private string CurrentCraftWindow = string.Empty;
    /// <summary>
    /// Resource names in the order ShowCraftRes lists them; Instantiate fills it.
    /// </summary>
    private string[] NameOfCraftRes = new string[11];

    /// <summary>
    /// Collects frame time until a 0.1 second tick is due.
    /// </summary>
    private float ProgressTimer;
    /// <summary>
    /// Cook progress from 0 to 100; reaching 100 ends the cook.
    /// </summary>
    private float AllProgress;
    public GameObject Foreground;
    public GameObject Decor;
    private Image ForegroundIm;
    private Image DecorIm;
    public string CraftString;
    public string Sec = "Sec.";
    public Text CraftTime;
    /// <summary>
    /// Seconds left, shown in CraftTime. It is set to 5 per batch and counted down by Update.
    /// </summary>
    private int CraftSeconds;

    public Text CraftName;

    /// <summary>
    /// Counts 0.1 second ticks so that CraftSeconds drops about once a second.
    /// </summary>
    private float helptimer;

    /// <summary>
    /// Must be called before Update, OpenCraft or ViewCraft, which use the cached images and button
    /// text. Both buttons start disabled until a recipe is viewed or a cook starts.
    /// </summary>
    public void Instantiate()
    {        
        ForegroundIm = Foreground.GetComponent<Image>();
        DecorIm = Decor.GetComponent<Image>();

        ForegroundIm.fillAmount = DecorIm.fillAmount = 0;

        CraftButton.GetComponent<Selectable>().interactable = false;
        CraftButtonText = CraftButton.transform.FindChild("Text").GetComponent<Text>();
        SkipButton.GetComponent<Selectable>().interactable = false;

        NameOfCraftRes[0] = "Boutle";
        NameOfCraftRes[1] = "Berries";
        NameOfCraftRes[2] = "Meat";
        NameOfCraftRes[3] = "Leaf";
        NameOfCraftRes[4] = "Banana";
        NameOfCraftRes[5] = "Coconut";
        NameOfCraftRes[6] = "BerriesSouce";
        NameOfCraftRes[7] = "CoconutFlakes";
        NameOfCraftRes[8] = "CoconutDough";
        NameOfCraftRes[9] = "Sand";
        NameOfCraftRes[10] = "Iron";
    }
#region Функции, зависимые от UPDATE
    public void Update()
    {
        if (TimerStart)
        {
            // The craft button is forced off on every frame of a cook, so a second cook cannot be
            // started while one runs.
            if (CraftButton.GetComponent<Selectable>().interactable)
            {
                CraftButton.GetComponent<Selectable>().interactable = false;
                if (CraftButtonText.color.a > 0.5f)
                    CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
            }

            ProgressTimer += Time.deltaTime;
            // The bar is set before this frame's tick is added, so it shows the earlier value
            // until the next frame.
            ForegroundIm.fillAmount = AllProgress / 100;
            DecorIm.fillAmount = ForegroundIm.fillAmount;


            // Progress moves in 0.1 second ticks of 2/CraftCount points. With CraftCount 1 it
            // takes 50 ticks (5 s) to reach 100. With CraftCount 3 each tick adds about 0.67, so
            // it takes about 150 ticks (15 s), matching the 5 s per batch shown in CraftSeconds.
            if (ProgressTimer >= 0.1f)
            {
                helptimer += 0.1f;
                if (helptimer >= 1 && CraftSeconds > 0)
                {
                    CraftSeconds--;
                    helptimer = 0;
                }
                ProgressTimer = 0;
                AllProgress += 2f * (1f / CraftCount);
                CraftTime.text = string.Empty + CraftSeconds + " " + Sec;
            }

            // Reaching 100 ends the cook: the bar and timers are reset before Craft() so that the
            // OpenCraft and ViewCraft calls inside it see no cook running and rebuild the window.
            if (AllProgress >= 100)
            {
                AllProgress = ProgressTimer = 0;
                TimerStart = false;
                ForegroundIm.fillAmount = DecorIm.fillAmount = 0;
                CraftSeconds = 5;
                Craft();
            }
        }
    }

    #endregion

    #region Функции перемещения между окнами и меню
    /// <summary>
    /// Shows the window on the tab last opened and refreshes the resource list. The craft button is
    /// left disabled and dimmed at the end, so it becomes usable only after ViewCraft runs
    /// IsCraftActive.
    /// </summary>
    public void OpenCraft()
    {
        IsCraftOpen = true;

        OpenCraftTab(CurrentCraftWindow);
        ShowCraftRes();

        CraftName.text = string.Empty;

        // Only when no cook is running are the old result and slot icons cleared, so reopening
        // mid-cook keeps the running recipe on screen.
        if (!TimerStart)
        {
            CraftSeconds = 0;
            CraftTime.text = string.Empty + CraftSeconds + " " + Sec;
            CraftButtonText.text = string.Empty + CraftString;

            // уничтожние всего результата крафта
            for (int i = 0; i < CraftResult.transform.childCount; i++)
            {
                if (CraftResult.transform.GetChild(i).tag != "UI")
                    Destroy(CraftResult.transform.GetChild(i).gameObject);
            }
            ResultText.text = string.Empty;

            //уничтожение иконок с описаниями ресурсов в слотах
            for (int i = 0; i < CraftSlot.Length; i++)
            {
                for (int j = 0; j < CraftSlot[i].transform.childCount; j++)
                {
                    if (CraftSlot[i].transform.GetChild(j).tag != "UI")
                        Destroy(CraftSlot[i].transform.GetChild(j).gameObject);
                }
            }
            // отключение пустых слотов
            CraftSlot[0].SetActive(false);
            CraftSlot[1].SetActive(false);
            CraftSlot[2].SetActive(false);
            CraftSlot[3].SetActive(false);
            CraftSlot[4].SetActive(false);
            CraftSlot[5].SetActive(false);
        }

        // Sets DontRotate while the window is open and hides the in-game inventory; CloseCraft
        // reverses both.
        P.ArmSc.PlayPlayerSound("buttonSnd");
        P.FPS.DontRotate = true;
        P.PlayerInter.Back.SetActive(true);
        P.InventoryInGame.SetActive(false);

        CraftWindow.SetActive(true);

        CraftButton.GetComponent<Selectable>().interactable = false;
        if (CraftButtonText.color.a > 0.5f)
            CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
    }

    /// <summary>
    /// "Res" shows the resource panel. "Cook" and any other name, including the empty starting
    /// value, show the cook panel. The name is remembered so OpenCraft reopens the same tab.
    /// </summary>
    public void OpenCraftTab(string TabName)
    {
        CurrentCraftWindow = TabName;
        switch (TabName)
        {
            case "Res":
                CraftResurse.SetActive(true);

                CraftCook.SetActive(false);
               
                break;

            case "Cook":
                CraftCook.SetActive(true);                

                // Ресурсы скрываем
                CraftResurse.SetActive(false);
                
                break;
            default:
                CraftCook.SetActive(true);                
                CraftResurse.SetActive(false);                
                break;
        }
    }

    /// <summary>
    /// First moves the first child of each scroll cell back under the inventory's InventoryIcon
    /// object. It then collects every name in NameOfCraftRes that has an Icon_ prefab and a key in
    /// P.PlayerObjects, and passes each to P.FindPlace for the scroll. A resource whose key Craft
    /// removed drops out of the list, while Boutle keeps its key at zero and stays listed.
    /// </summary>
    public void ShowCraftRes()
    {
        Transform InventoryIcon = P.Inventory.transform.FindChild("InventoryIcon");

        for (int i = 0; i < CraftResScroll.transform.childCount; i++)
        {
            Transform Si = CraftResScroll.transform.GetChild(i);
            if (Si.childCount > 0)
                Si.GetChild(0).SetParent(InventoryIcon);
        }

        List<string> Items = new List<string>();

        for (int i = 0; i < NameOfCraftRes.Length; i++)
        {
            for (int j = 0; j < P.Icons.Length; j++)
            {
                if (P.Icons[j].name == "Icon_" + NameOfCraftRes[i] && P.PlayerObjects.ContainsKey(NameOfCraftRes[i]))
                {
                    Items.Add(NameOfCraftRes[i]);
                }
            }
        }
        for (int i = 0; i < Items.Count; i++)
        {
            P.FindPlace(Items[i], CraftResScroll);
        }
    }
    #endregion
        
    #region Функции кнопок прибавления / убавления 
    /// <summary>
    /// GoPlus true adds a batch; false removes one but never goes below 1. It acts only when
    /// CraftResult has more than two children, and the result copy from ViewCraft is one of them.
    /// Example: NumberOfItem 2 and CraftCount 3 give the text x6 and 15 seconds, and then the
    /// button is checked again against the new amounts.
    /// </summary>
    public void PlusCraft(bool GoPlus)
    {
        if (CraftResult.transform.childCount > 2)
        {
            CraftScript sC = NextCraft.GetComponent<CraftScript>();
            //добавление
            if (GoPlus)
            {
                CraftCount++;
            }
            // -не < 0
            else
            {
                if (CraftCount - 1 > 0)
                    CraftCount--;
            }


            ResultText.text = "x" + CraftCount * sC.NumberOfItem;

            CraftSeconds = 5 * CraftCount;
            CraftTime.text = string.Empty + CraftSeconds + " " + Sec;

            // The slot text index follows the ViewCraft layout: three ingredients use i+3 (slots
            // 3-5), two use i+1 (slots 1-2), and one uses i+0 (slot 0).
            int RCount = sC.NumberOfIngredient.Length;
            for (int i = 0; i < RCount; i++)
            {
                if (RCount >= 3)
                    CraftSlotText[i + RCount].text = "x" + sC.NumberOfIngredient[i] * CraftCount;
                else
                    CraftSlotText[i + RCount - 1].text = "x" + sC.NumberOfIngredient[i] * CraftCount;
            }
            IsCraftActive(RCount, NextCraft);
        }
    }
    #endregion

    #region Функции кнопок Ускорить / Захватить / Закрыть крафт
    /// <summary>
    /// Acts only when a rewarded video is ready. After the video is shown, progress is set to 100,
    /// and the next Update of a running cook ends it through Craft. StartCraft enables the skip
    /// button and Craft disables it again.
    /// </summary>
    public void SkipCraft()
    {
        if (MyAppodeal.statusRewardedVideo())
        {
			MyAppMetrica.LogEvent("Reward video", "Skip craft", "Skip craft");

            MyAppodeal.showRewardedVideo();
            CraftSeconds = 0;
            AllProgress = 100f;
        }
    }
    /// <summary>
    /// Undoes OpenCraft: clears DontRotate, hides the window, moves the selection Frame back under
    /// the inventory and hides it, then reopens the in-game inventory.
    /// </summary>
    public void CloseCraft()
    {
        IsCraftOpen = false;

        P.FPS.DontRotate = false;
        P.ArmSc.PlayPlayerSound("buttonSnd");
        CraftWindow.SetActive(false);
        P.Frame.transform.SetParent(P.Inventory.transform);
        P.Frame.SetActive(false);
        P.OpenInventoryInGame();
        P.PlayerInter.Back.SetActive(false);
    }
    #endregion

    #region Функции просмотра крафта/ отображения количества инстр. и ресурсов для крафта 
    /// <summary>
    /// Lays out the chosen recipe. It clears old icons and resets the batch to 1, then places a
    /// copy of each ingredient icon with the held amount on it and the needed amount beside it. The
    /// recipe object itself is copied in as the result, and the recipe is stored in NextCraft for
    /// StartCraft and PlusCraft.
    /// </summary>
    public void ViewCraft(CraftScript CurCraft)
    {
        // While a cook is running (its bar is still empty for the first tick) the view is kept.
        if (!TimerStart)
        {
            // уничтоженние иконок с описаниями ресурсов в слотах
            for (int i = 0; i < CraftSlot.Length; i++)
            {
                for (int j = 0; j < CraftSlot[i].transform.childCount; j++)
                {
                    if (CraftSlot[i].transform.GetChild(j).tag != "UI")
                        Destroy(CraftSlot[i].transform.GetChild(j).gameObject);
                }
            }
            // уничтожние всего результата крафта
            for (int i = 0; i < CraftResult.transform.childCount; i++)
            {
                if (CraftResult.transform.GetChild(i).tag != "UI")
                    Destroy(CraftResult.transform.GetChild(i).gameObject);
            }

            // подготовка кнопок прибавления/вычитания
            PlusBtn.GetComponent<Selectable>().interactable = true;
            MinusBtn.GetComponent<Selectable>().interactable = true;
            CraftCount = 1;
            ResultText.text = "x" + CraftCount * CurCraft.NumberOfItem;


            if (ForegroundIm.fillAmount <= 0)
            {
                CraftSeconds = 5 * CraftCount;
                CraftTime.text = string.Empty + CraftSeconds + " " + Sec;
            }

            // The selection Frame is moved onto the chosen recipe's object to mark it; CloseCraft
            // moves it back.
            P.Frame.transform.SetParent(CurCraft.transform);
            P.Frame.transform.position = CurCraft.transform.position;
            P.Frame.SetActive(true);


            // выставляем на базовое кол-во слотов для крафта                     
            CraftSlot[0].SetActive(false);
            CraftSlot[1].SetActive(false);
            CraftSlot[2].SetActive(false);
            CraftSlot[3].SetActive(false);
            CraftSlot[4].SetActive(false);
            CraftSlot[5].SetActive(false);

            CraftButton.GetComponent<Selectable>().interactable = false;

            // выставляем слоты крафта для выбранного крафта
            IsCraftActive(CurCraft.NumberOfIngredient.Length, CurCraft);


            // определяем с какой ячейки начать отображение слотов  крафта
            int starter = 0;

            // starter is the first slot of the group that IsCraftActive just enabled: 1 ingredient
            // starts at slot 0, 2 at slot 1 and 3 at slot 3.
            if (CurCraft.NumberOfIngredient.Length == 1)
                starter = 0;

            if (CurCraft.NumberOfIngredient.Length == 2)
                starter = 1;

            if (CurCraft.NumberOfIngredient.Length == 3)
                starter = 3;

            NextCraft = CurCraft;


            // starter advances only when an icon is found, so an ingredient with no Icon_ prefab
            // is skipped and the next ingredient takes its slot.
            for (int j = 0; j < CurCraft.NameOfIngredient.Length; j++)
            {
                for (int i = 0; i < P.Icons.Length; i++)
                {
                    if (P.Icons[i].name == "Icon_" + CurCraft.NameOfIngredient[j])
                    {
                        CraftResourse = Instantiate(P.Icons[i], CraftSlot[starter].transform.position, P.Icons[i].transform.rotation) as GameObject;
                        CraftResourse.transform.SetParent(CraftSlot[starter].transform);
                        CraftResourse.transform.localScale = CraftSlot[starter].transform.localScale;

                        // The copy loses its Button and only displays. Its Text child shows the
                        // count from P.PlayerObjects, or 0 when there is no key.
                        Destroy(CraftResourse.GetComponent<Button>());
                        CraftResourse.SetActive(true);

                        if (P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[j]))
                            CraftResourse.transform.FindChild("Text").GetComponent<Text>().text = string.Empty + P.PlayerObjects[CurCraft.NameOfIngredient[j]];
                        else
                            CraftResourse.transform.FindChild("Text").GetComponent<Text>().text = string.Empty + 0;
                        // The needed amount is the per-batch amount times CraftCount, which is 1
                        // at this point because it was just reset.
                        CraftSlotText[starter].text = "x" + CurCraft.GetComponent<CraftScript>().NumberOfIngredient[j] * CraftCount;
                        starter++;

                        break;
                    }
                }
            }

#region createItem
            // This copy of the recipe object, stripped of its Button and first child, becomes a
            // child of CraftResult, which PlusCraft checks.
            GameObject Result = Instantiate(CurCraft.gameObject, CraftResult.transform.position, CurCraft.transform.rotation) as GameObject;
            Result.transform.SetParent(CraftResult.transform);
            Result.transform.localScale = CraftResult.transform.localScale;
            Destroy(Result.GetComponent<Button>());

            if (Result.transform.childCount > 0)
                Destroy(Result.transform.GetChild(0).gameObject);

            CraftName.text = CurCraft.CraftName;
#endregion
        }
    }

    /// <summary>
    /// Turns on the slot group for R ingredients. It enables the craft button only when every
    /// ingredient is held in at least its amount times CraftCount; a missing key or a short amount
    /// keeps the button off. Example: a recipe needs 2 Meat, CraftCount is 3 and 5 Meat are held; 5
    /// is less than 6, so the button stays off. For R outside 1-3 no slot is shown and the button
    /// is not touched.
    /// </summary>
    void IsCraftActive(int R, CraftScript CurCraft)
    {
        int firstSlot;

        if (R == 1)
        {
            firstSlot = 0;

            CraftSlot[firstSlot].SetActive(true);
			if (P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0]))
			{
				if (P.PlayerObjects[CurCraft.NameOfIngredient[0]] >= CurCraft.NumberOfIngredient[0] * CraftCount)
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = true;
					if (CraftButtonText.color.a < 1f)
						CraftButtonText.color += new Color(0, 0, 0, 0.5f);

				}
				else
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = false;
					if (CraftButtonText.color.a > 0.5f)
						CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
				}
			}
			else
			{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if (CraftButtonText.color.a > 0.5f)
					CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
			}
        }

        if (R == 2)
        {
            firstSlot = 1;

            CraftSlot[firstSlot].SetActive(true);
            CraftSlot[firstSlot + 1].SetActive(true);

			if (P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0]) && P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[1]))
			{
				if (P.PlayerObjects[CurCraft.NameOfIngredient[0]] >= CurCraft.NumberOfIngredient[0] * CraftCount &&
					P.PlayerObjects[CurCraft.NameOfIngredient[1]] >= CurCraft.NumberOfIngredient[1] * CraftCount)
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = true;
					if (CraftButtonText.color.a < 1f)
						CraftButtonText.color += new Color(0, 0, 0, 0.5f);
				}
				else
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = false;
					if (CraftButtonText.color.a > 0.5f)
						CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
				}
			}
			else
			{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if (CraftButtonText.color.a > 0.5f)
					CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
			}
        }

        if (R == 3)
        {
            firstSlot = 3;

            CraftSlot[firstSlot].SetActive(true);
            CraftSlot[firstSlot + 1].SetActive(true);
            CraftSlot[firstSlot + 2].SetActive(true);
			if (P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0]) &&
				P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[1]) &&
				P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[2]))
			{
				if (P.PlayerObjects[CurCraft.NameOfIngredient[0]] >= CurCraft.NumberOfIngredient[0] * CraftCount &&
					P.PlayerObjects[CurCraft.NameOfIngredient[1]] >= CurCraft.NumberOfIngredient[1] * CraftCount &&
					P.PlayerObjects[CurCraft.NameOfIngredient[2]] >= CurCraft.NumberOfIngredient[2] * CraftCount)
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = true;
					if (CraftButtonText.color.a < 1f)
						CraftButtonText.color += new Color(0, 0, 0, 0.5f);
				}
				else
				{
					//выставляем цвета кнопки крафта и текста
					CraftButton.GetComponent<Selectable>().interactable = false;
					if (CraftButtonText.color.a > 0.5f)
						CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
				}
			}
			else                                
			{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if (CraftButtonText.color.a > 0.5f)
					CraftButtonText.color -= new Color(0, 0, 0, 0.5f);
			}
        }

        // открываем окно инвентаря если открыто
        if (P.Inventory.activeSelf)
            P.OpenInventory();            
    }
    /// <summary>
    /// Starts a cook of NextCraft at the current CraftCount. Plus and minus are locked so the batch
    /// size cannot change during the cook. The ingredients are taken only later, in Craft, when the
    /// bar fills.
    /// </summary>
    public void StartCraft()
    {
        PlusBtn.GetComponent<Selectable>().interactable = false;
        MinusBtn.GetComponent<Selectable>().interactable = false;        
        P.ArmSc.PlayPlayerSound("buttonSnd");
        TimerStart = true;
        CurrentCraft = NextCraft;
        // выставляем цвета кнопки крафта и текста
        CraftButton.GetComponent<Selectable>().interactable = false;
        if (CraftButtonText.color.a > 0.5f)
            CraftButtonText.color -= new Color(0, 0, 0, 0.5f);

        SkipButton.GetComponent<Selectable>().interactable = true;

    }
    #endregion

    #region Функция крафта
    /// <summary>
    /// Called by Update when progress reaches 100; nothing happens when CurrentCraft is null. A
    /// recipe whose name is in P.InstrumentKeys counts as equipment. For equipment, one object is
    /// cloned per batch on top of the count added to P.PlayerObjects.
    /// </summary>
    public void Craft()
    {
        if (CurrentCraft != null)
        {
            bool equipment = false;

            for (int j = 0; j < P.InstrumentKeys.Length; j++)
            {
                if (P.InstrumentKeys[j] == CurrentCraft.name)
                    equipment = true;
            }

            CraftScript sC = CurrentCraft.GetComponent<CraftScript>();

            // Ingredients are taken only now: if the player no longer holds enough of them,
            // nothing is made and nothing is taken.
            bool hasIngredients = true;
            for (int i = 0; i < sC.NameOfIngredient.Length; i++)
            {
                if (!P.PlayerObjects.ContainsKey(sC.NameOfIngredient[i]) || P.PlayerObjects[sC.NameOfIngredient[i]] < sC.NumberOfIngredient[i] * CraftCount)
                    hasIngredients = false;
            }
            if (hasIngredients)
            {
            if (equipment)
            {
                // EquipmentForSave counts the clones per icon, so each clone gets a numbered name.
                // For example, the third clone made from Icon_X is named cloneIcon_X3.
                for (int u = 0; u < CraftCount; u++)
                {
                    for (int i = 0; i < P.Icons.Length; i++)
                    {
                        if (P.Icons[i].name == "Icon_" + CurrentCraft.name)
                        {
                            if (P.EquipmentForSave.ContainsKey(P.Icons[i].name))
                                P.EquipmentForSave[P.Icons[i].name] += 1;
                            else
                                P.EquipmentForSave.Add(P.Icons[i].name, 1);

                            GameObject CraftedItem = Instantiate(P.Icons[i], P.Icons[i].transform.position, P.Icons[i].transform.rotation)
                                as GameObject;

                            CraftedItem.name = "clone" + P.Icons[i].name + P.EquipmentForSave[P.Icons[i].name];
                            CraftedItem.transform.SetParent(P.Icons[i].transform.parent);

                            EquipmentScript C = CraftedItem.GetComponent<EquipmentScript>();
                            C.SetParametre(CurrentCraft.name);

                            // The clone is tagged with ESlot from its EquipmentScript, and Info3
                            // gets damage followed by Info2. When a Durability child exists,
                            // durability is included and scaled by its fill: EDurability 100 at
                            // fill 0.5 shows 50/100.
                            CraftedItem.tag = C.ESlot;       
                            Transform durabl = CraftedItem.transform.FindChild("Durability");

                            if (durabl != null)
                            {
                                float fill = durabl.gameObject.GetComponent<Image>().fillAmount;
                                string InfoText = CraftedItem.transform.FindChild("Info2").GetComponent<Text>().text;
                                CraftedItem.transform.FindChild("Info3").GetComponent<Text>().text =
                                    P.Lang.SDamage + C.EAttack + P.Lang.SDurability + C.EDurability * fill + "/" + C.EDurability + "\n" + InfoText;
                            }
                            else
                            {
                                string InfoText = CraftedItem.transform.FindChild("Info2").GetComponent<Text>().text;
                                CraftedItem.transform.FindChild("Info3").GetComponent<Text>().text =
                                    P.Lang.SDamage + C.EAttack + "\n" + InfoText;
                            }


                            // At tutorial step 16, the tutorial is given the new object.
                            if (P.Tut != null)
                            {
                                if ((P.Tut.TutorialStep == 16))
                                    P.Tut.CreateInTutorial = CraftedItem;
                             }
                            


                            P.Equipment.Add(CraftedItem);
                            break;
                        }
                    }
                }
            }
            

            // The yield added is NumberOfItem times CraftCount: 2 per batch over 3 batches adds 6.
            if (P.PlayerObjects.ContainsKey(CurrentCraft.name))
                P.PlayerObjects[CurrentCraft.name] = P.PlayerObjects[CurrentCraft.name] + sC.NumberOfItem * CraftCount;
            else
                P.PlayerObjects.Add(CurrentCraft.name, sC.NumberOfItem * CraftCount);

            // Each ingredient drops by its amount times CraftCount. A key that reaches 0 is
            // removed, except Boutle, which keeps its key.
            for (int i = 0; i < sC.NameOfIngredient.Length; i++)
            {
                print(sC.NameOfIngredient[i]);

                P.PlayerObjects[sC.NameOfIngredient[i]] -= sC.NumberOfIngredient[i] * CraftCount;
                if (P.PlayerObjects[sC.NameOfIngredient[i]] <= 0 && sC.NameOfIngredient[i] != "Boutle")
                    P.PlayerObjects.Remove(sC.NameOfIngredient[i]);
            }
            }

            // Если крафтят одинаковый объект - то активируем кнопку крафта
            if (CurrentCraft == NextCraft)
                IsCraftActive(sC.NumberOfIngredient.Length, sC);
            

            P.PlayerInter.ShowBuildingCount();
            // ShowNewItem is called only when the items were actually made.
            if (hasIngredients)
                P.ShowNewItem(CurrentCraft.name);

            // TimerStart is already false here, so ViewCraft rebuilds the view for NextCraft and
            // resets CraftCount to 1.
            ViewCraft(NextCraft);            
            ShowCraftRes();

            P.ArmSc.PlayPlayerSound("GetCraft");
            P.ShowQuiverArrow();
            
            SkipButton.GetComponent<Selectable>().interactable = false;
            
            // With the window open, OpenCraft redraws it; otherwise the inventory is redrawn when
            // it is the window shown.
            if (CraftWindow.activeSelf)
                OpenCraft();

            else if (P.Inventory.activeSelf)
                P.OpenInventory();

        }
    }
    #endregion
}
