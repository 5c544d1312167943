using UnityEngine;

/**
 * This script will handle triggering an AdColony video ad when you press the "Play Video" button.
 * It is advised to check whether an AdColony video is ready to play before showing the play button.
 * It is also advised to add a "Cancel" button to let users exit the screen.
 */

public class ADCVideoHandler : MonoBehaviour
{
	// The video button sprite
	public UISprite us_video_coin;
	public Transform loading;
	private bool showPlane = false;
	public CoinManager coinManager;
	// Note: Zones can be added via the AdColony Control Panel: http://clients.adcolony.com/login
	// Each game has a number of zones each with a different ad placement, you can use different zones to track
	// what number of video ads are watched from specific parts of your game

	// Replace the string with your AdColony app version or build number, or leave as-is
	private string appVersion = "1.0";
	
	// Insert your AdColony App ID
	private string appId = "YOUR_ADCOLONY_APP_ID";
	
	// Insert your AdColony Zone ID. Make sure it is set to V4VC in the control panel
	private string zoneId = "YOUR_ADCOLONY_ZONE_ID";

	private Vector3 vec=new Vector3(0,0,1);

	void Start(){
		
		AdColony.Configure(appVersion, // Your app version
		                   appId, // You may change this GUID to the ADCID assigned to you
		                   zoneId // You may add more zoneID parameter to the function to instantiate multiple ads
		                   );
		// Assignment replaces any earlier V4VC handler, so rewards reach the coin balance only
		// through this method.
		AdColony.OnV4VCResult = UpdateCurrencyText;
	}
	/// <summary>
	/// Polls every frame so the button follows ad availability; while waiting, the spinner turns 3
	/// degrees per frame about the z axis.
	/// </summary>
	void Update(){
		if (showPlane)
						loading.transform.Rotate (vec,3);
		PerformVideoReadyCheck();
	}
	/**
	 * This method checks if the video is ready to play. In that case it:
	 *  1. Hides the loading indicator and shows the normal button sprite
	 *  2. Enables our collider so that the button can be clicked
	 * Otherwise it shows the loading sprite and indicator and disables the collider.
	 */
	public void PerformVideoReadyCheck()
	{
		if (AdColony.IsVideoAvailable(zoneId))
		{
			showPlane=false;
			loading.gameObject.SetActive(false);
			us_video_coin.spriteName="videocoin_normal";
			us_video_coin.gameObject.collider2D.enabled=true;


		}else{
			us_video_coin.spriteName="videocoin_loading";
			// Disabling the collider is what blocks clicks; the loading sprite alone would not.
			us_video_coin.gameObject.collider2D.enabled=false;
			loading.gameObject.SetActive(true);
			showPlane=true;

			
		}
	}
	
	/**
	 * This method will be fired when the OnV4VCResult event has been called from the AdColony SDK.
	 * By using the AdColony.OnV4VCResult event, we receive the virtual currency awarded by playing video.
	 */
	public void UpdateCurrencyText(bool success, string currencyName, int currencyAwarded)
	{
		Debug.Log ("OnV4VCResult WAS JUST TRIGGERED.");
		Debug.Log ("Was Successful: " + success);
		Debug.Log ("-------------添加金币-------------------");
		// Coins are credited only on success, and the awarded amount is passed through unchanged.
		if (success)
		{
			// Add the awarded coins once the reward has been received
			coinManager.CoinSpawnerHandler(currencyAwarded);
		}


	}

	/**
	 * This method triggers a video ad to play, but only if it's ready.
	 */
	public void PerformButtonPressLogic()
	{

		// Checked again here because availability can change between the Update poll and the
		// click.
		if (AdColony.IsVideoAvailable(zoneId)) // We only play the video when it's actually ready
		{
			Debug.Log ( this.gameObject.name + " triggered playing a video ad.");
			AdColony.OfferV4VC(true, zoneId); // Show the video ad here
									
		}
		else
		{
			Debug.Log ( this.gameObject.name + " tried to trigger playing an ad, but the video is not available yet.");
		}
	}	
}
