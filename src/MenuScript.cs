/*
 * Drives the main menu. Start applies quality, audio volumes, language and save-slot button states
 * from PlayerPrefs, and the button handlers write the preferences read in the next scene. A new
 * game takes three steps: PlayUp sets StartNew and opens the slot window, a LoadSave method
 * records the chosen slot and opens the tutorial window, and PlayUpTut loads the launch scene.
 * Loading or continuing stores IslandLevel as Island, the value LoadBetweenLevel reads to choose a
 * scene. The static firstEnter outlives scene loads, so the next time this menu starts it shows a
 * skippable video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Used when nothing is saved and whenever a muted channel is switched back on, so un-muting
    /// always restores this fixed level rather than an earlier saved one.
    /// </summary>
    private float Mvolume = 0.7f;
    private float Svolume = 0.4f;
    public UnityIAPDemo IAP;
    public LanguageController Lang;
    public GoogleAnalyticsV4 Analitic;

    public AudioClip BtnSound;
    public AudioSource SoundSource, AudioS;

    public Sprite SoundSprite1;
    public Sprite SoundSprite2;

    public Sprite MusicSprite1;
    public Sprite MusicSprite2;

    public GameObject SoundButton;
    public GameObject MusicButton;
    public GameObject ContinueBtn, Back, SaveWindow, Save1Btn, Save2Btn, Save3Btn, NewText;
    /// <summary>
    /// Set by PlayUp and cleared only by ExitLoad; while it is set, the slot buttons pick a slot
    /// for a new game instead of loading it.
    /// </summary>
    private bool StartNew;

    public GameObject TutorialWindow;
    /// <summary>
    /// Static so it survives scene changes; every handler that launches the game sets it to 1.
    /// </summary>
    public static int firstEnter = 0;
    public Text S1, S2, S3, New, Con, Load, Rev, More, Prem, Tut, TOnline, NewSlot;

    void Start()
    {
        float d;
        // systemMemorySize is in megabytes. A 1000 MB device gets quality level 2 and a default
        // camera distance of 300, and a 2048 MB device gets level 3 and 400. A distance that is
        // already saved is kept, and writing it back makes sure the key exists.
        if (SystemInfo.systemMemorySize <= 1000)
        {
            d = PlayerPrefs.GetFloat("IslandCameraDistance", 300f);
            QualitySettings.SetQualityLevel(2);
        }
        else
        {
            d = PlayerPrefs.GetFloat("IslandCameraDistance", 400f);
            QualitySettings.SetQualityLevel(3);
        }
        PlayerPrefs.SetFloat("IslandCameraDistance", d);
        MyAppodeal.instance.Init();
        // Finds the object named Metrica and gives its IAP component a back-reference to this
        // menu; if that object is absent, the GetComponent call throws.
        IAP = GameObject.Find("Metrica").GetComponent<UnityIAPDemo>();
        IAP.mScript = this;

        if (firstEnter == 1)
        {

            MyAppodeal.showSkippableVideo("First Enter");
        }
        
        TutorialWindow.SetActive(false);

        // Without a saved choice an empty string goes to Localization; a choice is stored only by
        // SetLanguage.
        if (!PlayerPrefs.HasKey("IslandLanguage"))
        {
            Localization.instance.SetLanguage(string.Empty);
        }
        else
        {
            Localization.instance.SetLanguage(PlayerPrefs.GetString("IslandLanguage"));
        }
        Lang.SetLanguageMenu();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1.0f;
        
        if(PlayerPrefs.HasKey("IslandMusic"))
        {
            AudioS.volume = PlayerPrefs.GetFloat("IslandMusic");
        }
        else
        {
            AudioS.volume = Mvolume;
        }
        if (PlayerPrefs.HasKey("IslandSound"))
        {
            SoundSource.volume = PlayerPrefs.GetFloat("IslandSound");
        }
        else
        {
            SoundSource.volume = Svolume;
        }
        
        if(SoundSource.volume == 0)
        {
            SoundButton.GetComponent<Image>().sprite = SoundSprite2;
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = SoundSprite1;
        }
        if (AudioS.volume == 0)
        {
            MusicButton.GetComponent<Image>().sprite = MusicSprite2;
        }
        else
        {
            MusicButton.GetComponent<Image>().sprite = MusicSprite1;
        }
        ContinueBtn.GetComponent<Selectable>().interactable = false;
        string n = PlayerPrefs.GetString("IslandSaveNumber");
        // Continue is enabled only when the last save number names one of the three slots;
        // NewGame, stored for a fresh game, leaves it disabled. The label's alpha and its
        // outlines' alpha are raised or lowered by 0.6, so 0.4 becomes 1.0 when enabled. The Con
        // text needs at least three Outline components.
        if (n == "Save1" || n == "Save2" || n == "Save3")
        {
            ContinueBtn.GetComponent<Selectable>().interactable = true;
            Con.color = Con.color + new Color(0, 0, 0, 0.6f);
            Outline[] O;
            O = Con.GetComponents<Outline>();
            O[0].effectColor = Con.GetComponent<Outline>().effectColor + new Color(0, 0, 0, 0.6f);
            O[1].effectColor = O[0].effectColor;
            O[2].effectColor = O[0].effectColor;
        }
        else
        {
            ContinueBtn.GetComponent<Selectable>().interactable = false;
            Con.color = Con.color - new Color(0, 0, 0, 0.6f);
            Outline[] O;
            O = Con.GetComponents<Outline>();
            O[0].effectColor = Con.GetComponent<Outline>().effectColor - new Color(0, 0, 0, 0.6f);
            O[1].effectColor = O[0].effectColor;
            O[2].effectColor = O[0].effectColor;
        }

        // A slot counts as filled when its save-time key exists, and the stored string becomes the
        // button label.
        if (PlayerPrefs.HasKey("IslandSaveTime1"))
        {
            S1.text = PlayerPrefs.GetString("IslandSaveTime1");
            Save1Btn.GetComponent<Selectable>().interactable = true;
        }
        else
        {
            Save1Btn.GetComponent<Selectable>().interactable = false;
        }

        if (PlayerPrefs.HasKey("IslandSaveTime2"))
        {
            S2.text = PlayerPrefs.GetString("IslandSaveTime2");
            Save2Btn.GetComponent<Selectable>().interactable = true;
        }
        else
        {
            Save2Btn.GetComponent<Selectable>().interactable = false;
        }

        if (PlayerPrefs.HasKey("IslandSaveTime3"))
        {
            S3.text = PlayerPrefs.GetString("IslandSaveTime3");
            Save3Btn.GetComponent<Selectable>().interactable = true;
        }
        else
        {
            Save3Btn.GetComponent<Selectable>().interactable = false;
        }

        // The analytics object is made to survive scene loads before its session starts.
        DontDestroyOnLoad(Analitic.gameObject);
        Analitic.StartSession();
        Analitic.LogScreen("Menu");
    }

    

	public void PlayUp()
    {
        StartNew = true;
        SaveWindow.SetActive(true);
        NewText.SetActive(true);
    }    //Play

    /// <summary>
    /// Tutorial is stored as 0 when StartTut is true and 1 otherwise. IslandLevel Comic is the
    /// scene LoadBetweenLevel picks next, and NewGame marks that no slot is being continued.
    /// </summary>
    public void PlayUpTut(bool StartTut)
    {
        if (StartTut)
        {
            PlayerPrefs.SetInt("Tutorial", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Tutorial", 1);
        }
        PlayerPrefs.SetString("IslandLevel", "Comic");
        PlayerPrefs.SetString("IslandSaveNumber", "NewGame");
        firstEnter = 1;
        SceneManager.LoadScene("LanchScreenInGame");
    }
    public void PlayDown()
    {
        SoundSource.PlayOneShot(BtnSound);
    }
    /// <summary>
    /// Guarded by the interactable state set in Start. IslandSaveNumber keeps its last slot, so
    /// that slot is the one continued.
    /// </summary>
    public void ContinueUp()
    {
        if (ContinueBtn.GetComponent<Selectable>().interactable)
        {
            PlayerPrefs.SetString("IslandLevel", "Island");
            firstEnter = 1;
            SceneManager.LoadScene("LanchScreenInGame");
        }
    }
    public void LoadUp()
    {
        Back.SetActive(true);
        SaveWindow.SetActive(true);
    }    //Load

    /// <summary>
    /// Clearing StartNew here means a later LoadUp opens the same slots for loading rather than for
    /// new games.
    /// </summary>
    public void ExitLoad()
    {
        SoundSource.PlayOneShot(BtnSound);
        Back.SetActive(false);
        SaveWindow.SetActive(false);
        StartNew = false;
        NewText.SetActive(false);
    }

    /// <summary>
    /// In new-game mode the slot is only recorded under IslandSaveSlot and the tutorial window
    /// opens. In load mode the game loads only if the slot has a save time; otherwise the click
    /// does nothing. LoadSave2 and LoadSave3 repeat this for their slots.
    /// </summary>
    public void LoadSave1()
    {
        if (StartNew)
        {
            PlayerPrefs.SetString("IslandSaveSlot", "Save1");
            TutorialWindow.SetActive(true);
            SaveWindow.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.HasKey("IslandSaveTime1"))
            {
                PlayerPrefs.SetString("IslandSaveNumber", "Save1");
                PlayerPrefs.SetString("IslandLevel", "Island");
                firstEnter = 1;
                SceneManager.LoadScene("LanchScreenInGame");
            }
        }
        
    }

    public void LoadSave2()
    {
        if (StartNew)
        {
            PlayerPrefs.SetString("IslandSaveSlot", "Save2");
            TutorialWindow.SetActive(true);
            SaveWindow.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.HasKey("IslandSaveTime2"))
            {
                PlayerPrefs.SetString("IslandSaveNumber", "Save2");
                PlayerPrefs.SetString("IslandLevel", "Island");
                firstEnter = 1;
                SceneManager.LoadScene("LanchScreenInGame");
            }
        }
    }

    public void LoadSave3()
    {
        if (StartNew)
        {
            PlayerPrefs.SetString("IslandSaveSlot", "Save3");
            TutorialWindow.SetActive(true);
            SaveWindow.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.HasKey("IslandSaveTime3"))
            {
                PlayerPrefs.SetString("IslandSaveNumber", "Save3");
                PlayerPrefs.SetString("IslandLevel", "Island");
                firstEnter = 1;
                SceneManager.LoadScene("LanchScreenInGame");
            }
        }
    }

	/// <summary>
	/// Toggles between silence and the fixed default and stores the result under IslandMusic, which
	/// Start reads back.
	/// </summary>
	public void MusicBtn()
	{
        SoundSource.PlayOneShot(BtnSound);
		if(AudioS.volume == 0)
		{
			AudioS.volume = Mvolume;
			MusicButton.GetComponent<Image>().sprite = MusicSprite1;
		}
		else
		{
			AudioS.volume = 0;
			MusicButton.GetComponent<Image>().sprite = MusicSprite2;
		}
		PlayerPrefs.SetFloat("IslandMusic", AudioS.volume);
	}
	
	/// <summary>
	/// Does the same toggle for effect volume, stored under IslandSound.
	/// </summary>
	public void SoundBtn()
	{
        SoundSource.PlayOneShot(BtnSound);
		if(SoundSource.volume == 0)
		{
			SoundSource.volume = Svolume;
			SoundButton.GetComponent<Image>().sprite = SoundSprite1;
		}
		else
		{
			SoundSource.volume = 0;
			SoundButton.GetComponent<Image>().sprite = SoundSprite2;
		}
		PlayerPrefs.SetFloat("IslandSound", SoundSource.volume);
	}

	/// <summary>
	/// These link handlers each play the click and then pass a fixed address to
	/// Application.OpenURL.
	/// </summary>
	public void MoreApps()
	{
        SoundSource.PlayOneShot(BtnSound);

        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	public void Review()
	{
        SoundSource.PlayOneShot(BtnSound);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.tordarix.survivalsavage");
	}

	public void Premium()
	{
        SoundSource.PlayOneShot(BtnSound);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.tordarix.survivalsavagefull");
	}

    public void Online()
    {
        SoundSource.PlayOneShot(BtnSound);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.tordarix.survivalonline&referrer=utm_source%3Dsavage_button_online");
    }

    public void VKontakte()
    {
        SoundSource.PlayOneShot(BtnSound);
        Application.OpenURL("https://vk.com/islandsurv");
    }

    public void Facebook()
    {
        SoundSource.PlayOneShot(BtnSound);
        Application.OpenURL("http://fb.com/tordarix.prod");
    }

    /// <summary>
    /// Applies the language, stores it so Start can restore it, then updates the menu texts.
    /// </summary>
    public void SetLanguage(string LANG)
    {
        SoundSource.PlayOneShot(BtnSound);
        Localization.instance.SetLanguage(LANG);
        PlayerPrefs.SetString("IslandLanguage", LANG);
        Lang.SetLanguageMenu();
    }


}
