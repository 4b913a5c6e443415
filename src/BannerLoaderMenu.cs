/*
 * Shows the banner on start, and closes it after 15 seconds if it never appeared.
 */
using UnityEngine;

public class BannerLoaderMenu : BannerLoader {

	public void Enable()
	{
	}

	public override void Start () {
		
		base.Start ();
		
		UpdateBanner ();
		
		Invoke("SkipBanner",15.0f);
	}
	
	void SkipBanner()
	{

		if(isShow==false)
		{
			CloseBanner();
		}
	}

}
