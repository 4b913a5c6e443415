/*
 * Scene builders made of bare game objects. New makes an object, under a parent when one is given,
 * and Add gives it a single component. Each builder wires those components into its scripts'
 * public fields, along with clips and sprites that carry only a name. Any builder can call Metrica
 * first to share one purchase object. Within a builder, an object must exist before anything is
 * parented under it or listens to it, and that sets the order of the steps.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The builders of the scenes Menu, Comic and LanchScreenInGame: the objects their scripts look
/// up, with their components, children and inspector values.
/// </summary>
public static class Scenes
{
	public static GameObject New(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// The bool test treats a null parent and a destroyed parent alike, so the object stays at
		// the root.
		if (parent)
			g.transform.SetParent(parent.transform);
		return g;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return New(name, parent).AddComponent<T>();
	}

	// The purchases' object, kept over scene loads: made by the first scene that needs it.
	public static void Metrica()
	{
		// GameObject.Find sees only active objects, so a second object is not made only while an
		// active Metrica exists.
		if (!GameObject.Find("Metrica"))
			Add<UnityIAPDemo>("Metrica");
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	public static void BuildMenu()
	{
		Metrica();
		Add<MyAppodealPrefab>("Appodeal");
		BannerManager bm = Add<BannerManager>("BannerManager");
		bm.BundleID = "com.example.island";
		bm.MarketID = MarketName.GooglePlay;

		MenuScript m = Add<MenuScript>("Menu");
		m.Lang = m.gameObject.AddComponent<LanguageController>();
		m.Lang.M = m;
		m.Analitic = Add<GoogleAnalyticsV4>("GAv4");
		m.AudioS = Add<AudioSource>("Music");
		m.SoundSource = Add<AudioSource>("Sound");
		m.BtnSound = Clip("Button");
		m.SoundSprite1 = Art("SoundOn");
		m.SoundSprite2 = Art("SoundOff");
		m.MusicSprite1 = Art("MusicOn");
		m.MusicSprite2 = Art("MusicOff");

		GameObject ui = New("Canvas");
		m.SoundButton = Add<Image>("SoundButton", ui).gameObject;
		m.MusicButton = Add<Image>("MusicButton", ui).gameObject;
		m.New = Add<Text>("New", ui);
		Button c = Add<Button>("ContinueBtn", ui);
		c.onClick.AddListener(m.ContinueUp);
		m.ContinueBtn = c.gameObject;
		m.Con = Add<Text>("Con", m.ContinueBtn);
		for (int i = 0; i < 3; i++)
			m.Con.gameObject.AddComponent<Outline>();
		m.Load = Add<Text>("Load", ui);
		m.Rev = Add<Text>("Rev", ui);
		m.More = Add<Text>("More", ui);
		m.Prem = Add<Text>("Prem", ui);
		m.TOnline = Add<Text>("TOnline", ui);

		m.SaveWindow = New("SaveWindow", ui);
		m.Save1Btn = Add<Button>("Save1Btn", m.SaveWindow).gameObject;
		m.Save2Btn = Add<Button>("Save2Btn", m.SaveWindow).gameObject;
		m.Save3Btn = Add<Button>("Save3Btn", m.SaveWindow).gameObject;
		m.S1 = Add<Text>("S1", m.Save1Btn);
		m.S2 = Add<Text>("S2", m.Save2Btn);
		m.S3 = Add<Text>("S3", m.Save3Btn);
		m.NewSlot = Add<Text>("NewText", m.SaveWindow);
		m.NewText = m.NewSlot.gameObject;
		m.Back = New("Back", ui);
		m.TutorialWindow = New("TutorialWindow", ui);
		m.Tut = Add<Text>("Tut", m.TutorialWindow);
		m.NewText.SetActive(false);
		m.SaveWindow.SetActive(false);
		m.Back.SetActive(false);

		BannerLoaderMenu b = Add<BannerLoaderMenu>("Banner", ui);
		b.nextScene = "";
		b.ShowBanner = true;
		Add<Image>("ImageBanner", b.gameObject);
		Add<Image>("ImageBack", b.gameObject);
		Add<Button>("ButtonClose", b.gameObject).onClick.AddListener(b.CloseBanner);
	}

	// Three pages of 3, 6 and 5 slides, each caption under its slide (TPage2Slide3_1 under
	// Page2Slide3); the sea plays on the second source from the start.
	public static void BuildComic()
	{
		Comic c = Add<Comic>("Comic");
		c.Lang = c.gameObject.AddComponent<LanguageController>();
		c.Lang.C = c;
		c.SoundSource = Add<AudioSource>("Sound");
		c.SoundSource2 = Add<AudioSource>("Sound2");
		List<GameObject> slides = new List<GameObject>();
		int[] count = { 3, 6, 5 };
		for (int p = 1; p <= 3; p++)
		{
			GameObject page = New("Page" + p);
			// Comic must declare public GameObject fields Page1 to Page3. GetField gives null for
			// a missing one, and SetValue then throws.
			typeof(Comic).GetField(page.name).SetValue(c, page);
			// With counts 3, 6 and 5, this makes 14 hidden slides, Page1Slide1 to Page3Slide5,
			// kept in page order in slides.
			for (int s = 1; s <= count[p - 1]; s++)
			{
				GameObject slide = New(page.name + "Slide" + s, page);
				slide.SetActive(false);
				slides.Add(slide);
			}
		}
		c.Slides = slides.ToArray();
		// Each public AudioClip field gets a clip named after it. Each public Text field becomes a
		// text under the slide its name gives: Substring(1) drops the leading letter and
		// Split('_')[0] keeps what comes before the first underscore. If a name matches no slide,
		// Find gives a null parent, so its text sits at the root.
		foreach (FieldInfo f in typeof(Comic).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, Clip(f.Name));
			else if (f.FieldType == typeof(Text))
				f.SetValue(c, Add<Text>(f.Name, slides.Find(g => g.name == f.Name.Substring(1).Split('_')[0])));
		}
		// Sea is filled by the field loop above, so these lines must come after it.
		c.SoundSource2.clip = c.Sea;
		c.SoundSource2.loop = true;
		c.SoundSource2.Play();
	}

	public static void BuildLanchScreenInGame()
	{
		Add<LoadBetweenLevel>("LoadBetweenLevel");
	}
}
