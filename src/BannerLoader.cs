/*
 * Shows a randomly chosen banner from the scene's BannerManager and, when closed, can load the
 * next scene. Start subscribes to the manager's parse-error event and hides the close button and
 * back image. UpdateBanner then either runs the Show coroutine or closes at once. Show waits for
 * the manager's config, picks a banner, waits for its sprite, and only then reveals the image,
 * close button and back image; every failure along the way goes through CloseBanner.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BannerLoader : MonoBehaviour {

	private BannerManager _bannerManager = null;
	/// <summary>
	/// Looked up in the scene on first use and cached; it stays null if no manager exists, which
	/// Show treats as a reason to close.
	/// </summary>
	private BannerManager bannerManager
	{
		get
		{
			if (_bannerManager == null)
			{
				_bannerManager = Object.FindObjectOfType<BannerManager>();
			}
			
			return _bannerManager;
		}
		set
		{
			_bannerManager = value;
		}
	}

	private GameObject _btnClose = null;
	private GameObject btnClose
	{
		get
		{
			if (_btnClose == null)
			{
				// A child found by name is cached; a missing child leaves the field null, so the
				// search is repeated on the next access.
				Transform tr = transform.FindChild("ButtonClose");
				if(tr)
				{
					_btnClose = tr.gameObject;
				}
			}
			
			return _btnClose;
		}
		set
		{
			_btnClose = value;
		}
	}


	private Image _imageBanner = null;
	private Image imageBanner
	{
		get
		{
			if (_imageBanner == null)
			{
				// Without an "ImageBanner" child, the loader's own Image is used.
				Transform tr = transform.FindChild("ImageBanner");
				if(tr)
				{
					_imageBanner = tr.GetComponent<Image>();
				}
				else
				{
					_imageBanner = GetComponent<Image>();
				}
			}
			
			return _imageBanner;
		}
		set
		{
			_imageBanner = value;
		}
	}

	private Image _imageBack = null;
	private Image imageBack
	{
		get
		{
			if (_imageBack == null)
			{
				Transform tr = transform.FindChild("ImageBack");
				if(tr)
				{
					_imageBack = tr.GetComponent<Image>();
				}
			}
			
			return _imageBack;
		}
		set
		{
			_imageBack = value;
		}
	}

	private MyBanner thisBanner ;
	public bool ShowBanner =false;
	public bool isShow=false;

	public string nextScene = "Menu";


	/// <summary>
	/// The manager raises this when the config download fails, and the banner closes.
	/// </summary>
	private void eventHandler(object sender, System.EventArgs e)
	{
		Debug.LogError ("BannerLoader Error");
		CloseBanner ();
	}


	public virtual void Start () 
	{
		Init ();
	}

	void Init()
	{
		isShow = false;

		if (bannerManager)
			bannerManager.eventParseError += eventHandler;

		if (btnClose) {
			btnClose.SetActive (false);
		}

		if (imageBack) {
			imageBack.gameObject.SetActive (false);
		}
	}

	public void UpdateBanner()
	{
		if (ShowBanner)
		{
			isShow = false;
			StartCoroutine (Show());
		}
		else
		{
			CloseBanner();
		}
	}

	IEnumerator Show()
	{
		if(bannerManager == null)
		{
			CloseBanner();
			yield break;
		}

		// A failed config download sets isInit with no banners, so the banner closes below.
		while (!bannerManager.isInit)
		{
			yield return null;
		}

		thisBanner = bannerManager.MyBannerGet();

		if(thisBanner == null)
		{
			CloseBanner ();
			yield break;
		}

		// IsLoading turns true only once the sprite has been created; a banner whose image could
		// not be loaded is dropped by the manager, and then the banner closes.
		while (!thisBanner.IsLoading)
		{
			if (!bannerManager.Banners.Contains(thisBanner))
			{
				CloseBanner ();
				yield break;
			}
			yield return null;
		}

		isShow = true;

		if (imageBanner) {
			imageBanner.sprite = thisBanner.appSprite;
			imageBanner.color = new Color (1f, 1f, 1f, 1f);
		}

		if (btnClose) {
			btnClose.SetActive (true);
		}

		if (imageBack) {
			imageBack.gameObject.SetActive (true);
		}


	}

	public void CloseBanner()
	{
		// Whether a close button exists decides whether closing also loads the next scene. The
		// coroutine runs up to its first yield right here, so the load starts before
		// SetActive(false) stops this object's coroutines.
		if (btnClose)
		{
			StartCoroutine(SkipBanner());
		}
		
		gameObject.SetActive(false);
	}

	public IEnumerator SkipBanner()
	{
		// An empty nextScene means closing only hides the banner.
		if (nextScene != string.Empty) {
			SceneManager.LoadSceneAsync (nextScene);
			yield return null;
		}
	}

	public void ClickBanner()
	{
		if (thisBanner != null)
		{
			Application.OpenURL (thisBanner.bannerURL);
		}
	}

	void OnDestroy()
	{
		// The manager persists across scene loads and can outlive this loader, so the handler is
		// removed to keep the manager from calling into a destroyed object.
		if (bannerManager)
			bannerManager.eventParseError -= eventHandler;
	}
}
