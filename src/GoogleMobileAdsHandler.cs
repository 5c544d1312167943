/*
 * Shows Google Mobile Ads banners and interstitials. Start stores AdFree as 0 if it is missing,
 * and it requests a bottom smart banner only while AdFree is 0. RequestInterstitial destroys any
 * previous interstitial and loads a new one. The loaded callback shows that interstitial straight
 * away, so each request ends with an ad on screen once it loads. The other handlers only log.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleMobileAdsHandler : MonoBehaviour {

	private BannerView bannerView;

	private InterstitialAd interstitial;


	void Start()
	{
				// Writing the default makes a first launch count as not ad-free, so the banner
				// gets requested.
				if (!PlayerPrefs.HasKey("AdFree"))
				{
						PlayerPrefs.SetInt("AdFree", 0);
				}
		
		if(PlayerPrefs.GetInt("AdFree")==0){
			RequestBanner();
		}
	}
	

	public void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);


		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;

		// Initialize ad request
		bannerView.LoadAd(createAdRequest());

	
	}
	
	
	//----------隐藏banner广告-----------
	public void HideBanner(){
		// Only RequestBanner sets bannerView, so a banner must have been requested first, and
		// Start skips that when AdFree is non-zero.
		bannerView.Hide ();
		Debug.Log ("hide");
	}
	
	
	public void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
		
		// Destroy the previous interstitial, then create a new one.
		if (interstitial != null)
			interstitial.Destroy();
		// The previous instance was destroyed above, so the field holds only the newest
		// interstitial, with fresh handler subscriptions.
		interstitial = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        // Load the interstitial.
        interstitial.LoadAd(createAdRequest());
	}

	// Returns an ad request.
	private AdRequest createAdRequest()
	{
		// Builds a plain request with nothing added, and both ad kinds use it.
		return new AdRequest.Builder()
			.Build();
	}

	private void ShowInterstitial()
	{
		// In this class it is called only from HandleInterstitialLoaded, and when IsLoaded is
		// false it just logs without retrying.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			Debug.Log("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Load failures are only logged, and no retry is scheduled.
		Debug.Log("HandleFailedToReceiveAd event received with message: "
		          + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}
	#endregion
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
		// Showing the ad from the load callback means it appears without any further call.
		ShowInterstitial();
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: "
		          + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}
	#endregion
}
