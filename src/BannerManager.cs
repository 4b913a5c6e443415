/*
 * Downloads a per-bundle JSON config, creates a banner for each entry under the market's key, and
 * loads each banner's image in its own coroutine. isInit is set once the config has been read or
 * has failed. Each banner's IsLoading turns true when its sprite is ready, and loaders poll both
 * flags. Only the first instance survives, and it persists across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Random=UnityEngine.Random;

[System.Serializable]
public class MyBanner
{
	public bool IsLoading = false;

	public string bannerURL;
	public string imageURL;
	public Sprite appSprite ;
}

public class BannerManager : MonoBehaviour {

	public bool isInit = false;
	public MarketName MarketID;
	public string BundleID;

	public List<MyBanner> Banners = new List<MyBanner> ();

	public event System.EventHandler eventParseError;
	void Awake () {

		if ( DontDestroyOnLoad() == false ) return;

		// The random query number makes each request URL differ, so a cached copy of the config is
		// not reused.
		string URL = MarketSettings.Config + BundleID + ".txt"  + "?" + Random.Range(0, int.MaxValue).ToString();
		StartCoroutine (ParseJSON (URL));
	}

	IEnumerator ParseJSON(string jsonURL)
	{
		WWW w = new WWW (jsonURL);
		yield return w;

		// On error the loaders that wait are closed through eventParseError; a later one finds no
		// banner and closes.
		if (w.error != null)
		{
			isInit = true;
			if (eventParseError != null)
				eventParseError(this,null);
			Debug.LogError ("BannerManager ParseConfig dont load" + w.error);
			yield return null;
			yield break;
		}

		if (w.text != null) {
			JSONNode config = JSON.Parse (w.text);
			int BannerCount = config [MarketID.ToString()].Count;
			for (int i =0;i< BannerCount;i++)
			{
				MyBanner banner = new MyBanner();

				JSONNode bannerinfo = config[MarketID.ToString()][i];

				string appName = bannerinfo["AppName"];
				string appURl = bannerinfo["AppURl"];

				// Entries are added before their images arrive, so a banner can be picked while
				// its sprite is still loading.
				banner.imageURL = MarketSettings.Banners + MarketID + "/" +appName +".png";
				banner.bannerURL = MarketSettings.GetMarketPrefix (MarketID) + appURl;

				StartCoroutine(RealLoadImage(banner));

				Banners.Add(banner);
			}
		}
		isInit = true;
	}

	IEnumerator RealLoadImage(MyBanner banner, int tries = 3)
	{
		WWW imageURLWWW = new WWW (banner.imageURL);
		yield return imageURLWWW;

		if (imageURLWWW.error != null) {
			
			Debug.LogError ("BannerManager Load Image Error" + imageURLWWW.error);
			// A failed download is started again for the same banner after a pause, three tries
			// in all; then the banner is dropped, and a loader waiting for it closes.
			if (tries > 1) {
				yield return new WaitForSeconds (5f);
				StartCoroutine(RealLoadImage(banner, tries - 1));
			} else {
				Banners.Remove (banner);
			}

			yield return null;
			yield break;
		}

		if (imageURLWWW.texture != null)
		{
			// The sprite takes a 1280 by 720 rectangle from the texture's bottom-left corner, with
			// its pivot there too.
			banner.appSprite = Sprite.Create(imageURLWWW.texture, new Rect(0, 0, 1280f, 720f), Vector2.zero);
			banner.IsLoading = true;
		}

		yield return null;
	}

	public MyBanner MyBannerGet()
	{
		if (Banners.Count == 0)
			return null;

		// The int overload excludes the upper bound: with 3 banners the index is 0, 1 or 2.
		return Banners[Random.Range(0,Banners.Count)];
	}
	
	bool DontDestroyOnLoad(){

		// A second instance destroys itself and returns false, so its Awake skips the download.
		if (FindObjectsOfType<BannerManager>().Length > 1) {
			Destroy(this.gameObject);
			return false;
		}
		DontDestroyOnLoad(this);
		return true;
	}
}
