/*
 * Runs the crafting window. Start collects the recipe cells from five tab hierarchies, and
 * ViewCraft shows a chosen recipe's ingredients and result and enables the craft button only if
 * the player holds enough. StartCraft begins a timed progress bar that Update advances. When the
 * bar reaches 100, Craft checks the ingredients again, takes them and adds the product. TimerStart
 * is shared state: while it is set, OpenCraft and ViewCraft leave the slots alone. NextCraft is
 * the recipe being viewed, CurrentCraft is the one being made, and CraftCount multiplies
 * ingredients, output and time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CraftController : MonoBehaviour {

	#region Variables

	public PlayerController P;
	/// <summary>
	/// Set true by OpenCraft and false by CloseCraft.
	/// </summary>
	public bool IsCraftOpen;
	[Header ("Крафт:")]
	public GameObject CraftWindow;
	[Header ("Крафт:")]
	public GameObject CraftButton;
	[Header ("Крафт:")]
	public GameObject SkipButton;
	public GameObject PlusBtn;
	public GameObject MinusBtn;
	public GameObject CraftResult;
	public GameObject[] CraftSlot;
	public GameObject CantCraft;
	public GameObject CraftPanel;
	public Text[] CraftSlotText;
	public GameObject CraftRes;
	public GameObject CraftInstr;
	public GameObject CraftBuildings;
	public GameObject CraftClothes;
	public GameObject CraftOthers;
	/// <summary>
	/// Remembers the last tab so OpenCraft reopens it. While it is null, OpenCraftTab falls to its
	/// default and shows the Res tab.
	/// </summary>
	private string CurrentCraftWindow;
	/// <summary>
	/// Batch multiplier for ingredients, output and duration. ViewCraft resets it to 1, and
	/// PlusCraft never lowers it below 1.
	/// </summary>
	public int CraftCount = 1;
	public GameObject CraftResScroll;
	/// <summary>
	/// Snapshot of NextCraft taken by StartCraft, so viewing another recipe mid-craft does not
	/// change what Craft produces.
	/// </summary>
	public CraftScript CurrentCraft;
	public CraftScript NextCraft;
	private GameObject CraftResourse;
	/// <summary>
	/// Filled by Start with one CraftScript per non-empty recipe cell across all five tabs.
	/// </summary>
	public List<CraftScript> AllCraftScript = new List<CraftScript>();
	public Text CraftName;
	public Text ResultText;
	public Text CraftButtonText;
	/// <summary>
	/// Resource names in the order ShowCraftRes lists them. Start fills all 19 entries, index 18
	/// before 14.
	/// </summary>
	private string[] NameOfCraftRes = new string[19];
	public string CraftString="Craft";
	public string Sec="Sec.";
	/// <summary>
	/// Picks which inventory CloseCraft reopens. CloseCraft clears it afterwards.
	/// </summary>
	private bool IsOpenFromGame;
	private bool TimerStart;
	/// <summary>
	/// Progress percent added per 0.1 s tick, divided by CraftCount. With 20 and a count of 1 that
	/// is 2 per tick, so 50 ticks or 5 s; with a count of 2 it is 1 per tick, or 10 s, matching
	/// CraftSeconds = 5*CraftCount.
	/// </summary>
	public float CraftSpeed = 20f;
	private float ProgressTimer;
	/// <summary>
	/// Craft progress from 0 to 100. Reaching 100 in Update completes the craft.
	/// </summary>
	private float AllProgress;
	public GameObject Foreground;
	public GameObject Decor;
	private Image ForegroundIm;
	private Image DecorIm;
	public Text CraftTime;
	private int CraftSeconds;
	/// <summary>
	/// Adds 0.1 per tick so CraftSeconds drops by one about every ten ticks.
	/// </summary>
	float helpTimer;

	#endregion

	#region Vanilla

	/// <summary>
	/// Caches the bar images, empties both bars, disables the craft and skip buttons, fills the
	/// resource name table and gathers the recipe scripts.
	/// </summary>
	void Start () {
		ForegroundIm = Foreground.GetComponent<Image>();
		DecorIm = Decor.GetComponent<Image>();
		ForegroundIm.fillAmount = 0f;
		DecorIm.fillAmount = 0f;
		CraftButton.GetComponent<Selectable>().interactable = false;
		// Looked up by child name, so the inspector value of CraftButtonText is replaced here.
		CraftButtonText = CraftButton.transform.FindChild("Text").GetComponent<Text>();
		SkipButton.GetComponent<Selectable>().interactable = false;
		NameOfCraftRes[0]="Wood";
		NameOfCraftRes[1]="Stone";
		NameOfCraftRes[2]="Leaf";
		NameOfCraftRes[3]="Stick";
		NameOfCraftRes[4]="Bone";
		NameOfCraftRes[5]="Wool";
		NameOfCraftRes[6]="Skin";
		NameOfCraftRes[7]="Plank";
		NameOfCraftRes[8]="Rock";	
		NameOfCraftRes[9]="Rope";
		NameOfCraftRes[10]="Thread";
		NameOfCraftRes[11]="Leather";
		NameOfCraftRes[12]="BonePlate";
		NameOfCraftRes[13]="Fat";
		NameOfCraftRes[18]="Glass";
		NameOfCraftRes[14]="Sand";
		NameOfCraftRes[15]="Iron";
		NameOfCraftRes[16]="IronIngot";
		NameOfCraftRes[17]="Fastening";
		// Each tab must hold its cells at child 1 of child 1; a cell's recipe is its first child,
		// and empty cells are skipped.
		Transform Res = CraftRes.transform.GetChild(1).GetChild(1);
		for (int i = 0; i < Res.childCount; i++) {
			if(Res.GetChild(i).childCount>0){
				AllCraftScript.Add(Res.GetChild(i).GetChild(0).GetComponent<CraftScript>());
			}
		}
		Transform Instr = CraftInstr.transform.GetChild(1).GetChild(1);
		for (int i = 0; i < Instr.childCount; i++) {
			if(Instr.GetChild(i).childCount>0){
				AllCraftScript.Add(Instr.GetChild(i).GetChild(0).GetComponent<CraftScript>());
			}
		}
		Transform Build = CraftBuildings.transform.GetChild(1).GetChild(1);
		for (int i = 0; i < Build.childCount; i++) {
			if(Build.GetChild(i).childCount>0){
				AllCraftScript.Add(Build.GetChild(i).GetChild(0).GetComponent<CraftScript>());
			}
		}
		Transform Clothes = CraftClothes.transform.GetChild(1).GetChild(1);
		for (int i = 0; i < Clothes.childCount; i++) {
			if(Clothes.GetChild(i).childCount>0){
				AllCraftScript.Add(Clothes.GetChild(i).GetChild(0).GetComponent<CraftScript>());
			}
		}
		Transform Others = CraftOthers.transform.GetChild(1).GetChild(1);
		for (int i = 0; i < Others.childCount; i++) {
			if(Others.GetChild(i).childCount>0){
				AllCraftScript.Add(Others.GetChild(i).GetChild(0).GetComponent<CraftScript>());
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(TimerStart){
			// Keeps the craft button disabled while crafting. Dimming subtracts 0.5 alpha only
			// above 0.5 and brightening adds 0.5 only below 1, so the text stays between half and
			// full opacity.
			if(CraftButton.GetComponent<Selectable>().interactable){
				CraftButton.GetComponent<Selectable>().interactable = false;
				if(CraftButtonText.color.a>0.5f){
					CraftButtonText.color -=new Color(0,0,0,0.5f);
				}
			}
			ProgressTimer+=Time.deltaTime;
		    // The bar shows progress from before this frame's step.
		    ForegroundIm.fillAmount = AllProgress/100;	
			DecorIm.fillAmount = ForegroundIm.fillAmount;
			// At most one 0.1 s step is taken per frame and the timer is then zeroed, so any
			// leftover time beyond 0.1 s is dropped.
			if(ProgressTimer>=0.1f){
				helpTimer+=0.1f;
				 // The countdown stops at zero and does not go negative.
				 if(helpTimer>=1f&&CraftSeconds>0){
					CraftSeconds--;
					helpTimer = 0f;
				}
				ProgressTimer = 0f;
				AllProgress+= CraftSpeed/10*(1f/CraftCount);
				CraftTime.text = ""+ CraftSeconds+" "+Sec;
			}
			// The timer state is reset before Craft() runs, because Craft() calls ViewCraft and
			// OpenCraft. Those only rebuild the slots while no craft is running.
			if(AllProgress >=100f){
			    AllProgress=0f;
				ProgressTimer = 0f;
				TimerStart = false;
				ForegroundIm.fillAmount = 0f;
				DecorIm.fillAmount = ForegroundIm.fillAmount;
				// Reset to 5 before Craft so ViewCraft, which only sets the display when the bar
				// is empty, shows a fresh single-batch time.
				CraftSeconds = 5;
				Craft();
			}
		}
		
	}
	#endregion

	//Открытие и закрытие Крафта
	#region CraftMethods

	public void OpenCraft(){//Открываем крафт
		// Restores the last tab, refreshes the resource list and, only when no craft is running,
		// clears the previous recipe view.
		IsCraftOpen = true;
		OpenCraftTab(CurrentCraftWindow);
		ShowCraftRes();
		CraftName.text ="";
		if(!TimerStart){
		    CraftSeconds=0;
		    CraftTime.text = ""+ CraftSeconds+" "+Sec;
			CraftButtonText.text = "" +CraftString;
			for (int i = 0; i < CraftResult.transform.childCount; i++) {
				// Children tagged "UI" are fixed parts of the slot and are kept; the rest are
				// icons added by ViewCraft.
				if(CraftResult.transform.GetChild(i).tag!="UI"){
					Destroy(CraftResult.transform.GetChild(i).gameObject);
				}
			}
			ResultText.text = "";
			for (int i = 0; i < CraftSlot.Length; i++) {
				for (int j = 0; j < CraftSlot[i].transform.childCount; j++) {
					if(CraftSlot[i].transform.GetChild(j).tag!="UI"){
						Destroy(CraftSlot[i].transform.GetChild(j).gameObject);
					}
				}
			}
			// Hides all six ingredient slots, so CraftSlot needs at least six entries.
			CraftSlot[0].SetActive(false);
			CraftSlot[1].SetActive(false);
			CraftSlot[2].SetActive(false);
			CraftSlot[3].SetActive(false);
			CraftSlot[4].SetActive(false);
			CraftSlot[5].SetActive(false);
			CantCraft.SetActive(false);
		}
		P.ArmSc.PlayPlayerSound("buttonSnd");
		P.CloseInventory();
		P.FPS.DontRotate = true;
		P.PlayerInter.Back.SetActive(true);
		P.InventoryInGame.SetActive(false);
		CraftWindow.SetActive(true);
		// The craft button stays disabled until a recipe is viewed and IsCraftActive enables it.
		CraftButton.GetComponent<Selectable>().interactable = false;
		if(CraftButtonText.color.a>0.5f){
			CraftButtonText.color -=new Color(0,0,0,0.5f);
		}
	}

	public void OpenCraftFromGame(){
		// Set before OpenCraft so CloseCraft later returns to the in-game inventory.
		IsOpenFromGame = true;
		OpenCraft();
	}

	/// <summary>
	/// Each known tab name shows that tab and hides the other four. Any other name, including null,
	/// shows the Res tab.
	/// </summary>
	public void OpenCraftTab(string TabName){//Открываем подменю
		CurrentCraftWindow = TabName;
		switch (TabName) {
			case "Res":
			CraftRes.SetActive(true);
			CraftOthers.SetActive(false);
			CraftClothes.SetActive(false);
			CraftBuildings.SetActive(false);
			CraftInstr.SetActive(false);
			break;
			case "Instr":
			CraftInstr.SetActive(true);
			CraftOthers.SetActive(false);
			CraftClothes.SetActive(false);
			CraftBuildings.SetActive(false);
			CraftRes.SetActive(false);
			break;
			case "Build":
			CraftBuildings.SetActive(true);
			CraftOthers.SetActive(false);
			CraftClothes.SetActive(false);
			CraftInstr.SetActive(false);
			CraftRes.SetActive(false);
			break;
			case "Clothes":
			CraftClothes.SetActive(true);
			CraftOthers.SetActive(false);
			CraftBuildings.SetActive(false);
			CraftInstr.SetActive(false);
			CraftRes.SetActive(false);
			break;
			case "Others":
			CraftOthers.SetActive(true);
			CraftClothes.SetActive(false);
			CraftBuildings.SetActive(false);
			CraftInstr.SetActive(false);
			CraftRes.SetActive(false);
			break;
			default:
			CraftRes.SetActive(true);
			CraftOthers.SetActive(false);
			CraftClothes.SetActive(false);
			CraftBuildings.SetActive(false);
			CraftInstr.SetActive(false);
			break;
		}
	}

	public void ShowCraftRes(){//Показываем доступные ресурсы
		// First pulls the icon out of each scroll place and returns it under InventoryIcon. Only
		// the first child of each place is moved.
		Transform InventoryIcon = P.Inventory.transform.FindChild("InventoryIcon");
		for (int i = 0; i < CraftResScroll.transform.childCount ; i++) {
			Transform Place = CraftResScroll.transform.GetChild(i);
			if(Place.childCount>0){
				Place.GetChild(0).SetParent(InventoryIcon);
			}
		}

		List<string> PossibleRes = new List<string>();
		// A resource is listed only if an "Icon_"+name prefab exists and PlayerObjects has its
		// key. Craft removes keys whose count falls to zero or below, so used-up resources drop
		// out.
		for (int i = 0; i < NameOfCraftRes.Length; i++) {
			for (int j = 0; j < P.Icons.Length; j++) {
				if(P.Icons[j].name=="Icon_"+NameOfCraftRes[i]){
					if(P.PlayerObjects.ContainsKey(NameOfCraftRes[i])){
						PossibleRes.Add(NameOfCraftRes[i]);
					}
				}
			}
		}

		for (int i = 0; i < PossibleRes.Count; i++) {
			P.FindPlace(PossibleRes[i],CraftResScroll);
		}
	}

	//Методы выбора количества одноименного Крафта
	#region PlusCraft

	public void PlusCraft(bool GoPlus){//Увеличиваем
		// Acts only when CraftResult has more than two children. ViewCraft adds a result copy
		// there, and OpenCraft removes non-UI children.
		if(CraftResult.transform.childCount > 2){
			CraftScript CurCraft = NextCraft.GetComponent<CraftScript>();
			if(GoPlus){
				CraftCount++;
			}else{
				// Minus stops at 1, so the count never reaches zero.
				if(CraftCount-1>0){
					CraftCount--;
				}
				
			}
			ResultText.text = "x"+CraftCount*CurCraft.NumberOfItem;
			CraftSeconds = 5*CraftCount;
		    CraftTime.text = ""+ CraftSeconds+" "+Sec;
			int RCount = CurCraft.NumberOfIngredient.Length;
			for (int i = 0; i < RCount; i++) {
				// Same slot layout as ViewCraft. Three ingredients write slots 3 to 5, two write
				// slots 1 and 2 (i+1), and one writes slot 0.
				if(RCount>=3){
					CraftSlotText[i+RCount].text = "x"+CurCraft.NumberOfIngredient[i]*CraftCount;
				}else{
					CraftSlotText[i+RCount-1].text = "x"+CurCraft.NumberOfIngredient[i]*CraftCount;
				}
			}
			// Rechecks affordability for the new count, so raising it can disable the craft
			// button.
			IsCraftActive(RCount,NextCraft);
		}
	}
	#endregion

	public void SkipCraft(){
		// If a rewarded video is available, jumping progress to 100 makes Update finish the
		// running craft on its next frame.
		if(MyAppodeal.statusRewardedVideo()){
			MyAppMetrica.LogEvent("Reward video", "Skip craft", "Skip craft");
			MyAppodeal.showRewardedVideo();
			CraftSeconds = 0;
			AllProgress = 100f;
		}                               
	}

	public void SkipCraftForGold(){
		// A missing "Gold" key counts as 10. Skipping costs 1 gold; with none, the shop panel
		// found by name is opened instead.
		int HaveGold = PlayerPrefs.GetInt("Gold",10);
		if(HaveGold>=1){
			HaveGold-=1;
			PlayerPrefs.SetInt("Gold",HaveGold);
			CraftSeconds = 0;
			AllProgress = 100f;
		}else{
			InGameShop ToShop = GameObject.Find("PanelShop").GetComponent<InGameShop>();
			if(ToShop!=null){
				ToShop.OpenInGame();
				ToShop.OpenReal();
			}
		}
	}
	

	public void CloseCraft(){//Закрываем крафт
		IsCraftOpen = false;
		P.FPS.DontRotate = false;
		P.ArmSc.PlayPlayerSound("buttonSnd");
		CraftWindow.SetActive(false);
		// Detaches the selection frame from the recipe cell it was placed on by ViewCraft and
		// hides it.
		P.Frame.transform.SetParent(P.Inventory.transform);
		P.Frame.SetActive(false);
		if(!IsOpenFromGame){
			P.OpenInventory();
		}else{
			P.OpenInventoryInGame();
			P.PlayerInter.Back.SetActive(false);
		}
		// Cleared so the next plain OpenCraft returns to the normal inventory.
		IsOpenFromGame = false;
	}
	#endregion

	//Просмотр Крафта
	#region Craft

	public void ViewCraft(CraftScript CurCraft){//При просмотре Крафта
		// While a craft is running, viewing another recipe is ignored, so the slots keep showing
		// the recipe in progress (the bar is still empty for its first tick).
		if(!TimerStart){
			for (int i = 0; i < CraftSlot.Length; i++) {
				for (int j = 0; j < CraftSlot[i].transform.childCount; j++) {
					if(CraftSlot[i].transform.GetChild(j).tag!="UI"){
						Destroy(CraftSlot[i].transform.GetChild(j).gameObject);
					}
				}
			}
			for (int i = 0; i < CraftResult.transform.childCount; i++) {
				if(CraftResult.transform.GetChild(i).tag!="UI"){
					Destroy(CraftResult.transform.GetChild(i).gameObject);
				}
			}
			PlusBtn.GetComponent<Selectable>().interactable = true;
			MinusBtn.GetComponent<Selectable>().interactable = true;
			// Resets the batch size so a count chosen for one recipe does not carry over to the
			// next.
			CraftCount = 1;
			ResultText.text = "x"+CraftCount*CurCraft.NumberOfItem;
			// The timer text is reset only while the bar is empty.
			if(ForegroundIm.fillAmount<=0f){
				CraftSeconds = 5;
		        CraftTime.text = ""+ CraftSeconds+" "+Sec;
			}
			P.Frame.transform.SetParent(CurCraft.transform);
			P.Frame.transform.position = CurCraft.transform.position;
			P.Frame.SetActive(true);
			CraftSlot[0].SetActive(false);
			CraftSlot[1].SetActive(false);
			CraftSlot[2].SetActive(false);
			CraftSlot[3].SetActive(false);
			CraftSlot[4].SetActive(false);
			CraftSlot[5].SetActive(false);
			CantCraft.SetActive(false);
			CraftPanel.SetActive(true);
			CraftButton.GetComponent<Selectable>().interactable = false;
			// IronIngot and Glass show the CantCraft panel instead of ingredients, and NextCraft
			// is left unchanged for them.
			if(CurCraft.name=="IronIngot"||CurCraft.name=="Glass"){
				CantCraft.SetActive(true);
				CraftPanel.SetActive(false);
				CraftName.text = CurCraft.CraftName;
			}else{
				
				// Activates the slot group and sets the craft button before the icons are placed.
				IsCraftActive(CurCraft.NumberOfIngredient.Length,CurCraft);
				// K is the first slot of the group used by IsCraftActive and PlusCraft: slot 0 for
				// one ingredient, 1 for two, 3 for three.
				int K = 0;
				if(CurCraft.NumberOfIngredient.Length==1){
					K = 0;
				}
				if(CurCraft.NumberOfIngredient.Length==2){
					K = 1;
				}
				if(CurCraft.NumberOfIngredient.Length==3){
					K = 3;
				}
				NextCraft = CurCraft;
				for (int i = 0; i < CurCraft.NameOfIngredient.Length; i++) {
					for (int j = 0; j < P.Icons.Length; j++) {
						if(P.Icons[j].name=="Icon_"+CurCraft.NameOfIngredient[i]){
							// Copies the first icon prefab named "Icon_"+ingredient into the slot.
							// An ingredient without such a prefab gets no slot, and K does not
							// advance.
							CraftResourse = Instantiate(P.Icons[j], CraftSlot[K].transform.position, P.Icons[j].transform.rotation) as GameObject;
							CraftResourse.transform.SetParent(CraftSlot[K].transform);
							CraftResourse.transform.localScale = CraftSlot[K].transform.localScale;
							CraftResourse.name = CurCraft.NameOfIngredient[i];
							CraftResourse.AddComponent<CraftResScript>();
							CraftResScript CRS = CraftResourse.GetComponent<CraftResScript>();
							CRS.CC = this;
							// The prefab's own click handlers are removed so a click on the copy
							// only calls CRS.OpenThisCraftObject.
							CraftResourse.GetComponent<Button>().onClick.RemoveAllListeners();
							CraftResourse.GetComponent<Button>().onClick.AddListener(() => CRS.OpenThisCraftObject());
							CraftResourse.SetActive(true);
							// Shows how many the player owns, or 0 when the key is absent.
							if(P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[i])){
								CraftResourse.transform.FindChild("Text").GetComponent<Text>().text = ""+P.PlayerObjects[CurCraft.NameOfIngredient[i]];
							}else{
								CraftResourse.transform.FindChild("Text").GetComponent<Text>().text = ""+0;
							}
							CraftSlotText[K].text = "x"+CurCraft.GetComponent<CraftScript>().NumberOfIngredient[i]*CraftCount;
							K++;
							break;
						}
					}
				}
				// The result shows a copy of the recipe cell with its Button removed so it cannot
				// be clicked, and with its first child deleted.
				GameObject Result = Instantiate(CurCraft.gameObject, CraftResult.transform.position, CurCraft.transform.rotation) as GameObject;
			    Result.transform.SetParent(CraftResult.transform);
			    Result.transform.localScale = CraftResult.transform.localScale;
			    Destroy(Result.GetComponent<Button>());
			    if(Result.transform.childCount>0){
			    	Destroy(Result.transform.GetChild(0).gameObject);
			    }
				CraftName.text = CurCraft.CraftName;
			}
		}
		
	}

	/// <summary>
	/// R is the ingredient count. The button is enabled only if every ingredient key exists and
	/// each count is at least need times CraftCount. Example: 2 Wood with a count of 3 needs 6, so
	/// holding 5 disables it. R outside 1 to 3 changes nothing.
	/// </summary>
	private void IsCraftActive(int R,CraftScript CurCraft){
		int K;
		if(R==1){
			K=0;
			CraftSlot[K].SetActive(true);
			if(P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0])){
				if(P.PlayerObjects[CurCraft.NameOfIngredient[0]]>=CurCraft.NumberOfIngredient[0]*CraftCount){
					CraftButton.GetComponent<Selectable>().interactable = true;
					if(CraftButtonText.color.a<1f){
						CraftButtonText.color +=new Color(0,0,0,0.5f);
					}
				}else{
					CraftButton.GetComponent<Selectable>().interactable = false;
					if(CraftButtonText.color.a>0.5f){
						CraftButtonText.color -=new Color(0,0,0,0.5f);
					}
				}
			}else{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if(CraftButtonText.color.a>0.5f){
					CraftButtonText.color -=new Color(0,0,0,0.5f);
				}
			}
		}
		if(R==2){
			K=1;
			CraftSlot[K].SetActive(true);
			CraftSlot[K+1].SetActive(true);
			if(P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0])&&P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[1])){
				if(P.PlayerObjects[CurCraft.NameOfIngredient[0]]>=CurCraft.NumberOfIngredient[0]*CraftCount &&P.PlayerObjects[CurCraft.NameOfIngredient[1]]>=CurCraft.NumberOfIngredient[1]*CraftCount){
					CraftButton.GetComponent<Selectable>().interactable = true;
					if(CraftButtonText.color.a<1f){
						CraftButtonText.color +=new Color(0,0,0,0.5f);
					}
				}else{
					CraftButton.GetComponent<Selectable>().interactable = false;
					if(CraftButtonText.color.a>0.5f){
						CraftButtonText.color -=new Color(0,0,0,0.5f);
					}
				}
			}else{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if(CraftButtonText.color.a>0.5f){
					CraftButtonText.color -=new Color(0,0,0,0.5f);
				}
			}
		}
		if(R==3){
			K=3;
			CraftSlot[K].SetActive(true);
			CraftSlot[K+1].SetActive(true);
			CraftSlot[K+2].SetActive(true);
			if(P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[0])&&P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[1])&&P.PlayerObjects.ContainsKey(CurCraft.NameOfIngredient[2])){
				if(P.PlayerObjects[CurCraft.NameOfIngredient[0]]>=CurCraft.NumberOfIngredient[0]*CraftCount &&P.PlayerObjects[CurCraft.NameOfIngredient[1]]>=CurCraft.NumberOfIngredient[1]*CraftCount&&P.PlayerObjects[CurCraft.NameOfIngredient[2]]>=CurCraft.NumberOfIngredient[2]*CraftCount){
					CraftButton.GetComponent<Selectable>().interactable = true;
					if(CraftButtonText.color.a<1f){
						CraftButtonText.color +=new Color(0,0,0,0.5f);
					}
				}else{
					CraftButton.GetComponent<Selectable>().interactable = false;
					if(CraftButtonText.color.a>0.5f){
						CraftButtonText.color -=new Color(0,0,0,0.5f);
					}
				}
			}else{
				CraftButton.GetComponent<Selectable>().interactable = false;
				if(CraftButtonText.color.a>0.5f){
					CraftButtonText.color -=new Color(0,0,0,0.5f);
				}
			}
		}
		// Calls P.OpenInventory again if that inventory is already showing.
		if(P.Inventory.activeSelf){
			P.OpenInventory();
		}
	}

	/// <summary>
	/// Nothing is consumed here; the ingredients are checked and taken in Craft. The plus and minus
	/// buttons are locked so CraftCount cannot change mid-craft.
	/// </summary>
	public void StartCraft(){
		PlusBtn.GetComponent<Selectable>().interactable = false;
		MinusBtn.GetComponent<Selectable>().interactable = false;
		P.ArmSc.PlayPlayerSound("buttonSnd");
		TimerStart = true;
		CurrentCraft = NextCraft;
		CraftButton.GetComponent<Selectable>().interactable = false;
		if(CraftButtonText.color.a>0.5f){
			CraftButtonText.color -=new Color(0,0,0,0.5f);
		}
		SkipButton.GetComponent<Selectable>().interactable = true;
	}
	public void Craft(){
		// Does nothing when no craft was started.
		if (CurrentCraft != null) {
			bool IsItInstr = false;
			// A recipe counts as an instrument when its name appears in P.InstrumentKeys.
			for (int i = 0; i < P.InstrumentKeys.Length; i++) {
				if(P.InstrumentKeys[i]==CurrentCraft.name){
					IsItInstr = true;

				}
			}
			CraftScript CSC = CurrentCraft.GetComponent<CraftScript>();
			// Ingredients are taken only now: if the player no longer holds enough of them, nothing
			// is made and nothing is taken.
			bool HasIngredients = true;
			for (int i = 0; i < CSC.NameOfIngredient.Length; i++) {
				if(!P.PlayerObjects.ContainsKey(CSC.NameOfIngredient[i]) || P.PlayerObjects[CSC.NameOfIngredient[i]] < CSC.NumberOfIngredient[i]*CraftCount){
					HasIngredients = false;
				}
			}
			if(HasIngredients){
			if(IsItInstr){
				// Instruments also get one equipment object per unit. Each copy is named from the
				// running EquipmentForSave count; for example, the second one becomes "clone"+icon
				// name+"2".
				for (int j = 0; j < CraftCount; j++) {
					for (int i = 0; i < P.Icons.Length; i++) {
						if(P.Icons[i].name=="Icon_"+CurrentCraft.name){
							if(P.EquipmentForSave.ContainsKey(P.Icons[i].name)){
								P.EquipmentForSave[P.Icons[i].name]++;
							}else{
								P.EquipmentForSave.Add(P.Icons[i].name,1);
							}
						    GameObject CraftedItem = Instantiate(P.Icons[i], P.Icons[i].transform.position, P.Icons[i].transform.rotation) as GameObject;
							CraftedItem.name ="clone"+P.Icons[i].name+P.EquipmentForSave[P.Icons[i].name];
							CraftedItem.transform.SetParent(P.Icons[i].transform.parent);

							EquipmentScript ES = CraftedItem.GetComponent<EquipmentScript>();
							ES.SetParametre(CurrentCraft.name);
							CraftedItem.tag = ES.ESlot; 

							Transform D = CraftedItem.transform.FindChild("Durability");
							if(D!=null){
								float ImDur = D.gameObject.GetComponent<Image>().fillAmount;
								string InfoText = CraftedItem.transform.FindChild("Info2").GetComponent<Text>().text;
								// Info3 shows damage and current/max durability, where current is
								// max times the bar fill; for example, a max of 100 at fill 0.5
								// gives "50/100".
								CraftedItem.transform.FindChild("Info3").GetComponent<Text>().text =P.Lang.SDamage+ES.EAttack+P.Lang.SDurability+ES.EDurability*ImDur+"/"+ES.EDurability+"\n"+InfoText;
							}else{
								string InfoText = CraftedItem.transform.FindChild("Info2").GetComponent<Text>().text;
								CraftedItem.transform.FindChild("Info3").GetComponent<Text>().text =P.Lang.SDamage+ES.EAttack+"\n"+InfoText;
							}

							// At tutorial step 16 the crafted object is handed to P.Tut.
							if(P.Tut!=null && P.Tut.TutorialStep ==16){
								P.Tut.CreateInTutorial = CraftedItem;
							}
							P.Equipment.Add(CraftedItem);
							
							break;
						}
					}
				}
			}
			// The stack count grows by NumberOfItem*CraftCount for every recipe, instruments
			// included.
			if(P.PlayerObjects.ContainsKey(CurrentCraft.name)){
				P.PlayerObjects[CurrentCraft.name] +=CurrentCraft.NumberOfItem*CraftCount;
			}else{
				P.PlayerObjects.Add(CurrentCraft.name,CurrentCraft.NumberOfItem*CraftCount);
			}
			for (int i = 0; i < CSC.NameOfIngredient.Length; i++) {
				P.PlayerObjects[CSC.NameOfIngredient[i]] -=CSC.NumberOfIngredient[i]*CraftCount;
				// Keys at zero or below are removed so ContainsKey checks treat the resource as
				// absent.
				if(P.PlayerObjects[CSC.NameOfIngredient[i]]<=0){
					P.PlayerObjects.Remove(CSC.NameOfIngredient[i]);
				}
			}
			}
			// The button is refreshed only if the player is still viewing the recipe that was just
			// made.
			if(CurrentCraft == NextCraft){
				IsCraftActive(CSC.NumberOfIngredient.Length,CSC);
			}
			P.PlayerInter.ShowBuildingCount();
			if(HasIngredients){
				P.ShowNewItem(CurrentCraft.name);
			}
			// No craft is running now, so ViewCraft rebuilds the slots with the new counts.
			ViewCraft(NextCraft);
			ShowCraftRes();
			P.ArmSc.PlayPlayerSound("GetCraft");
			P.ShowQuiverArrow();
			SkipButton.GetComponent<Selectable>().interactable =false;
			// If the window is still open, OpenCraft refreshes it; otherwise the inventory is
			// refreshed only when it is showing.
			if(CraftWindow.activeSelf){

				OpenCraft();

			}else{

				if(P.Inventory.activeSelf){
					P.OpenInventory();
				}
			}
		}
	}
	#endregion

}
