/*
 * Runs the in-game HUD. Initialize hides every panel, caches the gold-gift button parts and
 * restores volume, sensitivity and view distance from PlayerPrefs. Update then slides the rope
 * that carries the inventory, craft and build buttons, and fills the gold-gift buttons while
 * MyAppodeal reports a rewarded video. Most other methods are UI callbacks: they open or close the
 * pause, save, settings, build and gift panels, forward work to the PlayerController P, and store
 * choices in PlayerPrefs. Stamina drains and refills in the coroutines Run and RunKd, which are
 * started and stopped by name, and each start stops the other one first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class PlayerInterface : MonoBehaviour {
	public PlayerController P;
	public List<AudioSource> AllAudio = new List<AudioSource>();
	[Header("Индикаторы:")]
	private float IndicarorsTimer;
	/// <summary>
	/// Each bar has a twin (pHP, pFood, pWater, pBreath) that ShowProgress and ShowProgressBreath
	/// set to the same fill.
	/// </summary>
	public Image progressHP;
	public Image progressFood;
	public Image progressWater;
	public Image progressBreath;
	public Image pHP;
	public Image pFood;
	public Image pWater;
	public Image pBreath;
	public int HP;
	public int WATER;
	public int FOOD;
	[Header("Бег:")]
	public Image RunIndicator;
	public Image RunIndicatorDecor;
	/// <summary>
	/// At 0.05 per 0.5 s tick, a full bar empties in 20 ticks, about 10 seconds of running.
	/// </summary>
	public float RunKoef = 0.05f; //чем больше число - тем быстрее будет кончаться выносливость

	[Header("Реклама:")]
	public UnityIAPDemo IAP;
	[Header("Кнопки:")]
	public GameObject InventoreBtn;
	public GameObject CraftBtn;
	public GameObject BuildBtn;
	public GameObject Rope;
	/// <summary>
	/// True while Update moves the rope toward RopeY. MenuRope sets it and Update clears it when
	/// the rope arrives.
	/// </summary>
	public bool StartPositionRope;
	public float RopeY;
	public float StartY;
	public float EndY;
	/// <summary>
	/// Visibility that Update gives the three menu buttons once the rope stops.
	/// </summary>
	private bool ActiveButton;
	/// <summary>
	/// Flipped on every completed rope move.
	/// </summary>
	public bool RopeUp;

	[Header("Пауза:")]
	public GameObject PauseWindow;
	[Header("Пауза:")]
	public GameObject Back;
	public Text TRev;
	public Text TMore;
	public Text TPrem;
	public Text TOnline;
	/// <summary>
	/// Set by PauseUp so that the next SaveBtn opens the slot window instead of saving at once.
	/// PauseClose clears it, and so does opening that window.
	/// </summary>
	private bool NeedOpenSaveWindow;

	[Header("Сохранение:")]
	public GameObject SaveWindow;
	public GameObject SaveFrame1;
	public GameObject SaveFrame2;
	public GameObject SaveFrame3;
	public GameObject InfoSave;
	public string TextInfoSave;
	public Text TLoad;
	public Text TSave;

	[Header("Настройки:")]
	public GameObject SettingsWindow;
	private AudioSource IslandMusic;
	public float AnimalVolume = 0.4f;
	public Slider SliderSensitivity; //слайдер чувствительности
	public Slider SliderCameraDistance; //слайдер дальности отображения
	public Slider SliderMusic;//слайдер громкости музыки
	public Slider SliderSound;//слайдер громкости звуков
	private float Sensitivity = 2f;
	private float MusicVolume = 0.7f;
	private float SoundVolume = 0.4f;
	public Text TName;
	public Text TSensitivity;
	public Text TCamera;
	public Text TMusic;
	public Text TSound;

	[Header("Режим строительства:")]
	public GameObject MBuildingButton;
	public GameObject MCloseBuildingButton;
	public GameObject MBuildAccept;
	public GameObject MBuildInteraction;
	public GameObject BuildPanel;
	public GameObject[] BuildingButtons;
	public Text[] BuildingButtonsCount;
	public GameObject Other;
	public GameObject Wood;
	public GameObject Stone;
	public GameObject Current;

	[Header("Подарки:")]
	private int money;
	public GameObject GiftGoldBtn;
	private float GiftGoldTimer;
	private Image GGB;
	private Image GGB2;
	private Animator GGA;
	private Animator GGA2;
	/// <summary>
	/// Counts up 0.02 per frame, so each 50 frames adds one 0.05 fill step. The 20 steps to a full
	/// button take 1000 frames.
	/// </summary>
	private float ViewTimer3 = 0;

	public GameObject GiftWindow;
	public GameObject GiftGoldBtn2;
	/// <summary>
	/// True while the gold-gift buttons are filling and still locked. Update clears it when they
	/// unlock, and GetGiftGold sets it again.
	/// </summary>
	private bool IsGoldKd = true;
	public GameObject GiftButton;
	public BannerLoader BL;
	public Text TGift;

	public void Initialize()
    {
		// transform.Find only checks this object's children, while GameObject.Find searches the
		// whole scene. If neither finds the object here, Update keeps retrying.
		if (transform.Find("Metrica"))
        {
			IAP = GameObject.Find("Metrica").GetComponent<UnityIAPDemo>();
			IAP.pScript = this;
		}
		PauseWindow.SetActive(false);
		Back.SetActive(false);
		InfoSave.SetActive(false);
		SaveWindow.SetActive(false);
		SaveFrame1.SetActive(false);
		SaveFrame2.SetActive(false);
		SaveFrame3.SetActive(false);
		SettingsWindow.SetActive(false);
		BuildPanel.SetActive(false);
		GiftButton.SetActive(false);
		GiftWindow.SetActive(false);
		// EndY is 167 units above the rest position. MenuRope and Update both allow a 1-unit
		// margin around these ends.
		StartY = Rope.transform.localPosition.y; //начальная позиция фонаря
		EndY = (StartY) + 167f; //конечная
		IslandMusic = Camera.main.GetComponent<AudioSource>();
		money = PlayerPrefs.GetInt("Gold", 0);
		GGB = GiftGoldBtn.GetComponent<Image>();
		GGB2 = GiftGoldBtn2.GetComponent<Image>();
		GGA = GiftGoldBtn.GetComponent<Animator>();
		GGA2 = GiftGoldBtn2.GetComponent<Animator>();
		GGA.enabled = false;
		GGA2.enabled = false;
		GiftGoldBtn.GetComponent<Button>().enabled = false;
		// This grey tint marks a locked gift button, and the tint goes back to white in Update
		// when the button unlocks.
		GiftGoldBtn.transform.GetChild(0).GetComponent<Image>().color = new Color(0.67f, 0.67f, 0.67f, 1f);
		GiftGoldBtn2.GetComponent<Button>().enabled = false;
		GiftGoldBtn2.transform.GetChild(0).GetComponent<Image>().color = new Color(0.67f, 0.67f, 0.67f, 1f);
		if (PlayerPrefs.HasKey("IslandMusic"))
        {
            MusicVolume = PlayerPrefs.GetFloat("IslandMusic");
        }
		if (PlayerPrefs.HasKey("IslandSound"))
        {
            SoundVolume = PlayerPrefs.GetFloat("IslandSound");
        }
		SliderSound.value = SoundVolume;
        SliderMusic.value = MusicVolume;
        // Pushes the restored volumes onto the music, player and registered audio sources.
        ChangeVolume();
        if (PlayerPrefs.HasKey("IslandSensitivity"))
        {
			P.FPS.toucheInputDelta.relativeMouseSencity = PlayerPrefs.GetFloat("IslandSensitivity");
            
			SliderSensitivity.value = PlayerPrefs.GetFloat("IslandSensitivity");
        }
		else
        {
            // With no saved value, only the slider gets 200, and the input delta keeps its current
            // sensitivity.
            SliderSensitivity.value = 200f;
        }
		// Re-applies input settings after relativeMouseSencity may have changed.
		P.FPS.InitDeltaAgain();
		if (PlayerPrefs.HasKey("IslandCameraDistance"))
        {
            Camera.main.farClipPlane = PlayerPrefs.GetFloat("IslandCameraDistance");
        }
        else
        {
            // Default view distance when none was saved.
            Camera.main.farClipPlane = 1500.0f;
        }
        SliderCameraDistance.value = Camera.main.farClipPlane;
    }

	public void CLoseAll() //закрывает все на кнопку escape
    {
		// Craft windows close first. PauseClose then resets timeScale to 1, and the save window
		// and inventory close last.
		Back.SetActive(false);
		P.CraftContr.CloseCraft();
		P.CraftFoodContr.CloseCraft();
		
		PauseClose();
		CloseSaveBtn();
		P.CloseInventoryBtn();
	}
	
	public void Update()
    {
		//анимация выдвижения кнопок из фонаря
		if (StartPositionRope)
        {
			Vector3 ropePos = Rope.transform.localPosition;
			// Each frame the Lerp covers a deltaTime×3 share of the distance that remains, so the
			// rope slows as it nears RopeY. That is why the arrival test below uses a 1-unit
			// margin. While the game is paused, deltaTime is 0 and the rope does not move.
			Rope.transform.localPosition = Vector3.Lerp(ropePos, new Vector3(ropePos.x, RopeY, ropePos.z), Time.deltaTime * 3f);
			// Example with StartY 0 and EndY 167: moving up stops once y ≥ 166, moving down stops
			// once y ≤ 1. The buttons are only hidden here, at the upper end, because MenuRope
			// already showed them before the downward move.
			if((RopeY == EndY && ropePos.y >= EndY - 1f) || RopeY == StartY && ropePos.y <= (StartY + 1f)){
				InventoreBtn.SetActive(ActiveButton);
				CraftBtn.SetActive(ActiveButton);
				BuildBtn.SetActive(ActiveButton);
				StartPositionRope = false;
				RopeUp = !RopeUp;
			}
		}
		if (IAP == null && GameObject.Find("Metrica"))
        {
			IAP = GameObject.Find("Metrica").GetComponent<UnityIAPDemo>();
			IAP.pScript = this;
		}

        // Gift progress only advances while a rewarded video is reported available.
        if (MyAppodeal.statusRewardedVideo())
        {
			if (IsGoldKd)
            {
				ViewTimer3 += 0.02f;
				GiftGoldTimer += 0.02f;

				if (ViewTimer3 >= 1f)
				{
					GGB.fillAmount += 0.05f;
					GGB2.fillAmount += 0.05f;
					ViewTimer3 = 0;
					// Unlocks both gift buttons: enables their animators and clicks, restores the
					// white tint and shows GiftButton. Clearing IsGoldKd stops the filling.
					if (GGB.fillAmount == 1f)
					{
						GGA.enabled = true;
						GGA2.enabled = true;
						GiftGoldBtn.GetComponent<Button>().enabled = true;
						GiftGoldBtn.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
						GiftGoldBtn2.GetComponent<Button>().enabled = true;
						GiftGoldBtn2.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
						IsGoldKd = false;
						GiftButton.SetActive(true);
					}
				}
			}
		}
	}

	public void ShowProgress()
	{
		// The clamped values are written back into P, so stats stay within 0–100. For example,
		// FOOD 130 becomes 100 and fills the bar to 1.
		P.HP = Mathf.Clamp(P.HP, 0, 100);
		P.FOOD = Mathf.Clamp(P.FOOD, 0, 100);
		P.WATER = Mathf.Clamp(P.WATER, 0, 100);
		progressFood.fillAmount = P.FOOD / 100f;
		progressWater.fillAmount = P.WATER / 100f;
		progressHP.fillAmount = P.HP / 100f;
		pHP.fillAmount = progressHP.fillAmount;
		pWater.fillAmount = progressWater.fillAmount;
		pFood.fillAmount = progressFood.fillAmount;
	}
	public void ShowProgressBreath()
    {
		// Each call removes 0.01, so 100 calls empty the bar. Nothing in this class refills it.
		if (progressBreath.fillAmount > 0)
        {
			progressBreath.fillAmount -= 0.01f;
			pBreath.fillAmount = progressBreath.fillAmount;
		}
	}
	public void ChangePlayerSpeed()
    {
		if (P.FPS.InMotion) //если идет - запускает проверку при условии актиности джойстика
		{
			P.ArmSc.PlayerAnimation("run");
			P.InRun = true;
			P.OneRun2 = true;
			P.FPS.m_IsWalking = false;
			// Stops any refill so that it does not fight the drain.
			StopCoroutine("RunKd");
			StartCoroutine("Run");
		}
	}
	public void ChangePlayerSpeedAgain()
	{
		//меняет параметр бег на обычную скорость
		P.ArmSc.PlayerAnimation("idle");
		P.InRun = false;
		P.OneRun = true;
		P.FPS.m_IsWalking = true;
		StopCoroutine("Run");
		// The bar refills only when the run joystick is not held.
		if (!P.InRunJoystick)
        {
			StartCoroutine("RunKd");
		}
	}
	IEnumerator Run()
	{
		// Every 0.5 s the bar drops by RunKoef. When it is empty, the else branch sets InRun to
		// false, which ends the loop even though that branch does not yield, and calls
		// ChangePlayerSpeedAgain to switch back to walking.
		while (P.InRun)
		{
			if (RunIndicator.fillAmount > 0)
			{
				RunIndicator.fillAmount -= (RunKoef);
				RunIndicatorDecor.fillAmount = RunIndicator.fillAmount;
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				P.InRun = false;
				ChangePlayerSpeedAgain();
			}
		}
	}
	IEnumerator RunKd()
	{
		// Gains 0.05 every 0.5 s, so an empty bar refills in 10 s. Unity clamps fillAmount to 0–1,
		// so the loop ends at exactly 1.
		while (RunIndicator.fillAmount < 1f)
		{
			RunIndicator.fillAmount += 0.05f;
			RunIndicatorDecor.fillAmount = RunIndicator.fillAmount;
			yield return new WaitForSeconds(0.5f);
		}
	}
	public void PlayBtnSound()
    {
		P.ArmSc.PlayPlayerSound("buttonSnd");
	}
	public void MenuRope()
    {
		// A rope within 1 unit of EndY counts as up. It then heads down and shows the buttons at
		// once; otherwise it heads up and Update hides the buttons when it arrives.
		if (Rope.transform.localPosition.y > (StartY + 166f))
		{
			RopeY = StartY;
			ActiveButton = true;
			InventoreBtn.SetActive(true);
			CraftBtn.SetActive(true);
			BuildBtn.SetActive(true);
		}
		else
		{
			RopeY = EndY;
			ActiveButton = false;
		}
		StartPositionRope = true;
	}
	public void PauseUp()
    {
		PauseWindow.SetActive(true);
		Back.SetActive(true);
		// timeScale 0 also freezes deltaTime and every WaitForSeconds in the coroutines here.
		// CloseSaveBtn or PauseClose set it back to 1.
		Time.timeScale = 0;
		NeedOpenSaveWindow = true;
		P.FPS.DontRotate = true;
	}
	public void PauseClose()
    {
		NeedOpenSaveWindow = false;
		PauseWindow.SetActive(false);
		Back.SetActive(false);
		Time.timeScale = 1;
		P.ArmSc.PlayPlayerSound("buttonSnd");
		P.FPS.DontRotate = false;
	}
	public void MenuUp()
    {
		// Autosaves only when one of the three slots is selected.
		if (P.SaveInUser.CurrentSave == "Save1" || P.SaveInUser.CurrentSave == "Save2" || P.SaveInUser.CurrentSave == "Save3")
		{
			P.SaveInUser.SaveIsland(false);
		}
		// The IslandLevel key is written before the scene load, so it is already stored when the
		// launch scene starts.
		PlayerPrefs.SetString("IslandLevel", "Menu");
		SceneManager.LoadScene("LanchScreenInGame");
		
	}
	public void MenuUpAfterDie()
    {
		// Leaves without saving, unlike MenuUp.
		PlayerPrefs.SetString("IslandLevel", "Menu");
		SceneManager.LoadScene("LanchScreenInGame");
	}
	public void MoreApps()
    {
		P.ArmSc.PlayPlayerSound("buttonSnd");
		// Opens store pages in the external browser or store app.
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	public void Review()
	{
		P.ArmSc.PlayPlayerSound("buttonSnd");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.survivalsavage");
	}
	public void Premium()
	{
		P.ArmSc.PlayPlayerSound("buttonSnd");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.survivalsavagefull");
	}
	public void Online()
	{
		P.ArmSc.PlayPlayerSound("buttonSnd");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.survivalonline&referrer=utm_source%3Dsavage_button_online");
	}

	public void ChangeLanguage(string LANG)
	{
		// Stores the choice, switches the localization and then refreshes the interface texts.
		PlayerPrefs.SetString("IslandLanguage", LANG);
		Localization.instance.SetLanguage(LANG);
		P.Lang.SetLanguageIntreface();
	}
	public void ChangeVolume()
    {
        if (MusicVolume == 0) //если 0 - выключить музыку
        {
            IslandMusic.volume = 0;
        }
        else //иначе - включить ее, если она выключена
        {
            IslandMusic.volume = MusicVolume;
        }
        if (SoundVolume == 0)
        {
            // AnimalVolume follows the sound volume so that it can be read elsewhere.
            AnimalVolume = 0;
            P.ArmSc.SoundSource.volume = 0;
            P.ArmSc.UnderWaterSource.volume = 0;
        }
        else
        {
            AnimalVolume = SoundVolume;
            P.ArmSc.SoundSource.volume = SoundVolume;
            P.ArmSc.UnderWaterSource.volume = SoundVolume;
        }
        for(int i = 0; i < AllAudio.Count; i++)
        {
            // Destroyed sources test as false in Unity. Removing one shifts the next item into
            // slot i, so i-- makes sure it is checked too.
            if (!AllAudio[i])
            {
                AllAudio.RemoveAt(i);
                i--;
            }
        }
        
        for (int i = 0; i < AllAudio.Count; i++)
        {
                AllAudio[i].volume = SoundVolume;
        }
    }
	public void SaveBtn()
    {
		P.ArmSc.PlayPlayerSound("buttonSnd");
		// With a slot selected outside the pause menu, the button quick-saves and shows a toast.
		// Coming from pause, or with no slot selected, it opens the slot window instead. Both
		// paths end in ShowVideo.
		if (P.SaveInUser.CurrentSave == "Save1" || P.SaveInUser.CurrentSave == "Save2" || P.SaveInUser.CurrentSave == "Save3")
		{
			if (!NeedOpenSaveWindow)
			{
				// Stops the previous toast coroutine so that its 3-second timer cannot hide the
				// new toast early.
				StopCoroutine("ViewInfoSave");
				InfoSave.SetActive(false);
				P.SaveInUser.SaveIsland(false);
				StartCoroutine("ViewInfoSave");
			}
			else
			{
				SaveWindow.SetActive(true);
				SaveFrame1.SetActive(false);
				SaveFrame2.SetActive(false);
				SaveFrame3.SetActive(false);
				PauseWindow.SetActive(false);
				Back.SetActive(true);
				NeedOpenSaveWindow = false;
			}
		}
		else
		{
			SaveWindow.SetActive(true);
			SaveFrame1.SetActive(false);
			SaveFrame2.SetActive(false);
			SaveFrame3.SetActive(false);
			PauseWindow.SetActive(false);
			Back.SetActive(true);
			NeedOpenSaveWindow = false;
		}
		P.ShowVideo();
	}
	public void CloseSaveBtn()
	{
		P.ArmSc.PlayPlayerSound("buttonSnd");
		SaveWindow.SetActive(false);
		// The window may have been reached from the pause menu, which froze time, so time is
		// resumed here.
		Time.timeScale = 1;
		Back.SetActive(false);
		P.FPS.DontRotate = false;
	}
	public void SaveGame()
    {
		P.ArmSc.PlayPlayerSound("buttonSnd");
		P.SaveInUser.SaveIsland(false);
		P.ShowVideo();
		StopCoroutine("ViewInfoSave");
		InfoSave.SetActive(false);
		StartCoroutine("ViewInfoSave");
	}
	public void LoadGame()
    {
		// Stores the chosen slot and "Island" as the target level, then reloads the launch scene.
		PlayerPrefs.SetString("IslandSaveNumber", P.SaveInUser.CurrentSave);
		PlayerPrefs.SetString("IslandLevel", "Island");
		SceneManager.LoadScene("LanchScreenInGame");
	}
	IEnumerator ViewInfoSave()
    {
		InfoSave.SetActive(true);
		string N = string.Empty;
		// Turns the slot name into its digit. Any other name leaves N empty.
		if (P.SaveInUser.CurrentSave == "Save1")
		{
			N = "1";
		}
		if (P.SaveInUser.CurrentSave == "Save2")
		{
			N = "2";
		}
		if (P.SaveInUser.CurrentSave == "Save3")
		{
			N = "3";
		}
		// A non-empty TextInfoSave is used as the prefix; otherwise the English default text is
		// shown.
		if (TextInfoSave != string.Empty)
        {
			InfoSave.GetComponentInChildren<Text>().text = TextInfoSave + N;
        }
		else
        {
			InfoSave.GetComponentInChildren<Text>().text = "Game saved in slot " + N;
		}
		// This wait uses scaled time, so while time is frozen the toast stays visible.
		yield return new WaitForSeconds(3f);
		InfoSave.SetActive(false);
	}
	public void OpenSettingsWindow()
    {
		SettingsWindow.SetActive(true);
		P.ArmSc.PlayPlayerSound("buttonSnd");
	}
	public void CloseSettingsWindow()
	{
		SettingsWindow.SetActive(false);
		P.ArmSc.PlayPlayerSound("buttonSnd");
	}
	public void SetSensitivity()
    {
		// Applies the slider value, saves it, and then re-initialises the input delta so that it
		// takes effect.
		P.FPS.toucheInputDelta.relativeMouseSencity = SliderSensitivity.value;
		PlayerPrefs.SetFloat("IslandSensitivity", SliderSensitivity.value);
		P.FPS.InitDeltaAgain();
	}
	public void SetFar()
    {
        Camera.main.farClipPlane = SliderCameraDistance.value;
        PlayerPrefs.SetFloat("IslandCameraDistance", SliderCameraDistance.value); //запись дальности в память
	}
	public void SetSoundVolume()
    {
        // Applies the sound volume first and then saves it to PlayerPrefs.
        SoundVolume = SliderSound.value;
        ChangeVolume();
        PlayerPrefs.SetFloat("IslandSound", SoundVolume); //запись громкости звуков в память
    }
    public void SetMusicVolume()
    {
        MusicVolume = SliderMusic.value;
        ChangeVolume();
        PlayerPrefs.SetFloat("IslandMusic", MusicVolume); //запись громкости музыки в память
    }
	public void OpenBildingInterface()
    {
		MBuildingButton.SetActive(false);
		MCloseBuildingButton.SetActive(true);
		MBuildAccept.SetActive(true);
		MBuildInteraction.SetActive(true);
		P.InventoryInGame.SetActive(false);
		BuildPanel.SetActive(true);
		P.OnBuilding = true;
		// The held weapon is stored and cleared for building mode; CloseBuildingInterface restores
		// it.
		P.WeaponOnHandBeforeBuilding = P.WeaponOnHand;
		P.WeaponOnHand = null;
		P.ArmSc.PlayerAnimation("stay");
		// Reopens the last tab used, or Other the first time.
		if (Current != null)
		{
			OpenBuildVkladky(Current);
		}
		else
		{
			OpenBuildVkladky(Other);
		}
		ShowBuildingCount();
		P.PS.gameObject.SetActive(false);
		P.StopInteractive();

	}
	public void OpenBuildVkladky(GameObject G)
    {
		// Current remembers the tab for the next opening. Of Other, Wood and Stone, all but G are
		// hidden.
		Current = G;
		G.SetActive(true);
		if (G != Other)
        {
			Other.SetActive(false);
        }
		if (G != Wood)
		{
			Wood.SetActive(false);
		}
		if (G != Stone)
		{
			Stone.SetActive(false);
		}
	}
	public void ShowBuildingCount()
    {
        for (int i = 0; i < BuildingButtons.Length; i++)
        {
			// BuildingButtonsCount is matched to BuildingButtons by index. Each button's name is
			// the key in P.PlayerObjects, and a missing key shows 0.
			if (P.PlayerObjects.ContainsKey(BuildingButtons[i].name))
            {
				BuildingButtonsCount[i].text = string.Empty + P.PlayerObjects[BuildingButtons[i].name] ;
			}
			else
            {
				BuildingButtonsCount[i].text = string.Empty + 0;
			}
        }

    }
	public void CloseBuildingInterface()
    {
		MBuildingButton.SetActive(true);
		MCloseBuildingButton.SetActive(false);
		MBuildAccept.SetActive(false);
		MBuildInteraction.SetActive(false);
		P.InventoryInGame.SetActive(true);
		BuildPanel.SetActive(false);
		P.OnBuilding = false;
		// Gives back the weapon stored on entering building mode and re-equips it by name if there
		// is one.
		P.WeaponOnHand = P.WeaponOnHandBeforeBuilding;
		P.WeaponOnHandBeforeBuilding = null;
		if (P.WeaponOnHand != null)
		{
			P.ArmSc.OnArm(P.WeaponOnHand.name);
		}
		P.PS.gameObject.SetActive(true);

	}
	public void GetGiftGold()
	{
		if (MyAppodeal.statusRewardedVideo())
		{
			// Locks both buttons again and resets their fill, which restarts the cooldown that
			// Update fills.
			GiftGoldBtn.GetComponent<Button>().enabled = false;
			GiftGoldBtn.transform.GetChild(0).GetComponent<Image>().color = new Color(0.67f, 0.67f, 0.67f, 1f);
			GiftGoldBtn2.GetComponent<Button>().enabled = false;
			GiftGoldBtn2.transform.GetChild(0).GetComponent<Image>().color = new Color(0.67f, 0.67f, 0.67f, 1f);
			GGA.enabled = false;
			GGA2.enabled = false;
			GGB.fillAmount = 0;
			GGB2.fillAmount = 0;
			ViewTimer3 = 0;
			IsGoldKd = true;
			// Gold is read fresh from PlayerPrefs before 5 is added, so amounts written elsewhere
			// are kept. The gold is granted before the video is shown.
			money = PlayerPrefs.GetInt("Gold", 0);
			money += 5;
			PlayerPrefs.SetInt("Gold", money);
			MyAppMetrica.LogEvent("Reward video", "Get Gift Gold", "Get Gift Gold");
			MyAppodeal.showRewardedVideo();
			// IsGoldKd was set to true just above, so GiftButton is hidden here.
			if (IsGoldKd)
			{
				GiftButton.SetActive(false);
			}
		}
	}
	
	public void GetGift()
    {
		// Shows an interstitial ad, opens the gift window and refreshes its banner.
		MyAppodeal.showInterstitial("Get_Gift");
		GiftWindow.SetActive(true);
		BL.UpdateBanner();
	}
	public void CloseGift()
	{
		GiftWindow.SetActive(false);
	}
}
