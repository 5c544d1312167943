/*
 * Shows and spins two loading overlays, then runs the follow-up once a store action ends: spawning
 * coins or props, closing the shop and prizes panels, and switching ads off. Update turns each
 * active overlay 6 degrees per frame about the z axis.
 */
using UnityEngine;

public class StorePlugin : MonoBehaviour {
	public GameObject loadingMask;
	private Transform loading;
	private bool showPlane;
	
	public GameObject FBLoadingPic;
	private bool FBLoading;
	
	private Vector3 vec = new Vector3(0,0,1);
	
	private CoinManager coinManager;
	private PropControls propControls;
	private UIHandler uiHandler;
    private GoogleMobileAdsHandler googleMobileAdsHandler;
	
	// Use this for initialization
	void Start () {
        googleMobileAdsHandler = GameObject.Find("Admob").GetComponent<GoogleMobileAdsHandler>();
        
		loading = loadingMask.transform.FindChild("Loading");
		coinManager = GameObject.Find("ScriptObject").GetComponent<CoinManager>();
		propControls = GameObject.Find("ScriptObject").GetComponent<PropControls>();
		uiHandler = GameObject.Find("ScriptObject").GetComponent<UIHandler>();
    } 
	
	void Update(){
		if (showPlane) {
			loading.transform.Rotate(vec, 6f);
		}
		if (FBLoading) {
			FBLoadingPic.transform.Rotate(vec,6f);
		}
	}
	
	public void ShowFBLoading(){
		FBLoadingPic.SetActive(true);
		FBLoading = true;
	}
	public void CloseFBLoading(){
		FBLoading = false;
		FBLoadingPic.SetActive(false);
	}
	
    public void ShowLoading(){
		loadingMask.SetActive(true);
		showPlane = true;
	}
	public void CloseLoading(int num){
		coinManager.CoinSpawnerHandler(num);
		showPlane = false;
		loadingMask.SetActive(false);
		uiHandler.ShopClose();
		uiHandler.PrizesClose();
	}
	
	
	/// <summary>
	/// A num of zero or less only hides the overlay and leaves coins, ad state and panels
	/// unchanged.
	/// </summary>
	public void CloseLoadingPurchase(int num){
		if (num > 0) {
			coinManager.CoinSpawnerHandler(num);
			setAdFree();
			uiHandler.ShopClose();
			uiHandler.PrizesClose();
		}
		showPlane = false;
		loadingMask.SetActive(false);
	}
	
	
	private void PurchaseTools(){
		setAdFree();
		uiHandler.ShopClose();
		uiHandler.PrizesClose();
		showPlane = false;
		loadingMask.SetActive(false);
	}
	
	/// <summary>
	/// name is passed through unchanged. The spawn method calls CloseLoading(0) itself, before
	/// PurchaseTools marks the game ad-free and hides the overlay.
	/// </summary>
	public void PurchaseSpawnerBulldozerProp(string name){
		propControls.SpawnerBulldozerProp(name);
		PurchaseTools();
	}
	public void PurchaseSpawnerShakeProp(string name){
		propControls.SpawnerShakeProp(name);
		PurchaseTools();
	}
	public void PurchaseSpawnerWallProp(string name){
		propControls.SpawnerWallProp(name);
		PurchaseTools();
	}
		
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so the first call hides the banner and later
	/// calls do nothing.
	/// </summary>
	private void setAdFree() {
		if (PlayerPrefs.GetInt("AdFree") == 0) {
            googleMobileAdsHandler.HideBanner();
			PlayerPrefs.SetInt("AdFree", 1);
			
		}
	}
}
