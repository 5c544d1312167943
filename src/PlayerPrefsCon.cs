/*
 * Saves and restores game state in PlayerPrefs: level, experience, coin count, prize data, the
 * save time, and the position, scale and rotation of every coin under "SelfCoins", stored as XML.
 * initData must be called first to resolve components. A first run only sets RunTimes; later runs
 * read the saved values, grant coins for the time spent offline, and rebuild the saved coins
 * frozen in place. FixedUpdate releases the rebuilt coins after about 0.05 s. State is saved on
 * quit and on pause and read again on resume. Escape toggles the quit dialog.
 */
using UnityEngine;
using System.Text; 
using System;
using System.Collections;

using System.Xml;

class  PlayerPrefsCon : MonoBehaviour{

	private CoinManager coinManager;

	private Experience experience;

	private PrizesManager prizesManager;

	//是否是这台设备第一次启动
	private  bool  isFirstRun;

	/// <summary>
	/// Time elapsed before the restored coins are released.
	/// </summary>
	private  float  timer;

	/// <summary>
	/// Set to false once the restored coins are released, so release happens only once.
	/// </summary>
	private  bool  IsFreeze = true;

	private UIHandler uiHandler;

	/// <summary>
	/// Coins rebuilt by InitGameObject that are waiting to be released.
	/// </summary>
	ArrayList restoredCoins = new ArrayList();
	
	public void  initData () {

		prizesManager = GetComponent<PrizesManager>();

		coinManager = GetComponent<CoinManager> ();

		experience = GetComponent<Experience>();

		uiHandler = gameObject.GetComponent<UIHandler> ();

		// Default count, overwritten by ReadPrefs when saved data exists.
		coinManager.coins = 150;

		if(!PlayerPrefs.HasKey("coins")){
			// With no saved data, this writes defaults, including "Date", so later reads have
			// values to parse.
			SavePrefs();
		}

		if(!PlayerPrefs.HasKey("RunTimes")){

			PlayerPrefs.SetInt("RunTimes",1);

			isFirstRun = true;
		}else{

			isFirstRun = false;

			ReadPrefs();

			// Runs after ReadPrefs so the scene's coin layout matches the restored save.
			InitGameObject(PlayerPrefs.GetString("coinsInfo"));
		}

		
	}

	void Update () {

		if (Input.GetKeyUp(KeyCode.Escape)) {
			if(uiHandler.QuitMaskObj.activeSelf){
				uiHandler.CloseQuitDialog();
			}else{
				uiHandler.ShowQuitDialog ();
			}
		}
		
	}

	void  FixedUpdate(){

		if(IsFreeze && !isFirstRun){

			timer += Time.deltaTime;
		
			// Gives rebuilt coins a short settle time before physics moves them.
			if(timer > 0.05f){

				if(restoredCoins.Count > 0 ){
					foreach(GameObject obj in restoredCoins){
						FreeRigidBodyConstraint (obj);
					}
				}
				IsFreeze = false;
			}
		}
	}

	void  OnApplicationQuit(){

		SavePrefs();
	}

	void  OnApplicationPause(bool  pause  ){

		Debug.Log("pause="+pause);

		if(pause)
		{
			SavePrefs();
        }
        else
        {
			// Resuming reads the saved data again, which also grants coins again for the time
			// spent paused.
			ReadPrefs();
        }
		
	}

	private  void ReadPrefs () {

		//获取当前的系统时间
		string currTime = DateTime.Now.ToString();
		// The round trip through a string gives the same precision as the saved "Date" string it
		// is compared with.
		DateTime currDate = DateTime.Parse(currTime);

		//退出时的时间
		string quitTime = PlayerPrefs.GetString("Date");
		DateTime quitDate = DateTime.Parse(quitTime);	


		if(experience != null)
		{
			experience.level = PlayerPrefs.GetInt("level");
			experience.curExp = PlayerPrefs.GetInt("curExp");
        }
			

        if(coinManager != null){
			coinManager.coins = PlayerPrefs.GetInt("coins");
        }
		

		// Prize data is restored without a null check, unlike experience and coins above.
		prizesManager.readPrizesData(PlayerPrefs.GetString("prizesData"));

		// 计算最后退出时到现在的时间,增加时间奖励
		CalculateTimeToAddCoins(quitDate,currDate);
	}

	private void SavePrefs()	{

		//获取当前的系统时间
		string currTime = DateTime.Now.ToString();
		//记录文件保存的时间
		PlayerPrefs.SetString("Date",currTime);


		PlayerPrefs.SetInt("level" ,experience.level);

		PlayerPrefs.SetInt("curExp" ,experience.curExp);

		PlayerPrefs.SetInt("coins",coinManager.coins);

		PlayerPrefs.SetString("prizesData",prizesManager.savePuzzleData());

		PlayerPrefs.SetString("coinsInfo",SaveCoinsInformation());

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Calculates the time to add coins.
	/// </summary>
	/// <param name="d1">Quit Date</param>
	/// <param name="d2">On Date</param>
	private void CalculateTimeToAddCoins(DateTime d1,DateTime d2){

		TimeSpan ts = d2.Subtract(d1);

		double doubleMin  = ts.TotalMinutes;

		// Elapsed minutes divided by 9 and truncated; for example, 100 minutes gives 11.
		double  mods = doubleMin/9.00f;

		int minutes = (int)mods;

		// 硬币少于50个
		if(coinManager.coins < CoinManager.autoSpawner){

			int addCoins = 0;

			// 离线期间的硬币小于50 ,就补充到50个		
		
			if(coinManager.coins+minutes > CoinManager.autoSpawner){
				// Grants at most the gap up to the cap: with a cap of 50, 40 coins and 30 units
				// give 10 coins, and 45 coins and 3 units give 3.
				addCoins =  CoinManager.autoSpawner - coinManager.coins;
			}else{
				addCoins = minutes;
			}

			Debug.Log("addCoins="+addCoins);

			// 补充给主界面生成器新生成的硬币
			coinManager.CoinSpawnerHandler(addCoins);
			// 显示提示新生成硬币的面板
			uiHandler.ShowTipsWelcome(false,addCoins);
			
		}else{

			// 显示加载完成
			uiHandler.ShowTipsWelcome(true,0);
		}
	}


	private  void  InitGameObject(string xml){

		// SelfCoins
		Component[]  meshRenders = GameObject.Find("SelfCoins").GetComponentsInChildren<MeshRenderer>();

		//删除初始化的 SelfCoins 下的场景自带的硬币
		for(int i=0;i<meshRenders.Length;i++){
			// Removes the scene's built-in coins so only the saved layout remains.
			Destroy(meshRenders[i].gameObject);
		}

		XmlDocument doc2 = new XmlDocument();  
		// No resolver, so the saved XML cannot load external resources.
		doc2.XmlResolver = null;
		doc2.LoadXml(xml); 
        // Matches the layout SaveCoinsInformation writes: a root "xml", then "data", then one "z"
        // per coin.
        XmlNodeList xmlELements = doc2.SelectNodes("xml/data/z");  

		// resources 
		foreach (XmlNode xmlNode in xmlELements)  
		{  				
			XmlElement eElement = (XmlElement) xmlNode;

			// The saved object name is also the prefab path under Resources/Prefabs, so a renamed
			// coin fails to load.
			GameObject t =  Instantiate(Resources.Load("Prefabs/"+eElement.GetAttribute("name")), Vector3.zero, Quaternion.identity) as GameObject;	

			t.transform.parent = GameObject.Find("SelfCoins").transform;

			t.transform.name = eElement.GetAttribute("name");
			
			t.rigidbody.isKinematic = false;

			// Physics is enabled but every axis stays frozen until FixedUpdate releases it.
			FreezeRigidBodyConstraint(t);

			Hashtable t2 = splitArray(eElement.GetAttribute("content"));

			// Keys come from the content string built by SaveCoinsInformation; a missing key makes
			// ToString fail on null.
			t.transform.localPosition = new Vector3(float.Parse( t2["px"].ToString()),float.Parse( t2["py"].ToString()),float.Parse(t2["pz"].ToString()));
			t.transform.localEulerAngles = new Vector3(float.Parse( t2["rx"].ToString()),float.Parse( t2["ry"].ToString()),float.Parse(t2["rz"].ToString()));
			t.transform.localScale = new Vector3(float.Parse( t2["sx"].ToString()),float.Parse( t2["sy"].ToString()),float.Parse(t2["sz"].ToString()));

			restoredCoins.Add(t);
		}  	
	}


	private  string  SaveCoinsInformation(){

		XmlDocument doc = new XmlDocument();
		// Root element "xml"; with no coins the result stays just this root, and restore then
		// finds no "z" nodes.
		doc.LoadXml ("<?xml version='1.0' encoding='UTF-8'?><xml/>");		
		XmlElement root = doc.DocumentElement;		
      	XmlNode firstNode = doc.CreateNode (XmlNodeType.Element, "data", string.Empty);		

		XmlElement newXmlEle;

		StringBuilder sb;

		GameObject selfCoinsObj = GameObject.Find("SelfCoins");

		Component[]  meshRenders = selfCoinsObj.GetComponentsInChildren<MeshRenderer>();

		foreach (Component tempComp in meshRenders)
		{

			sb  = new StringBuilder();

			Transform m = tempComp.transform;

			Vector3 v1 = m.localPosition;

			Vector3 v2 = m.localScale;

			Vector3 v3 = m.localEulerAngles;
			
			newXmlEle = doc.CreateElement("z");	
			
			// Becomes the prefab name when the coin is restored.
			string objName = tempComp.name;

			newXmlEle.SetAttribute("name",objName);

			
			// Format is "key=value" pairs joined by '|', for example "px=1.2|py=0|pz=-3|sx=1|…".
			sb.Append("px="+ v1.x);
			sb.Append("|py="+ v1.y);
			sb.Append("|pz="+ v1.z);
			sb.Append("|sx="+ v2.x);
			sb.Append("|sy="+ v2.y);
			sb.Append("|sz="+ v2.z);
			sb.Append("|rx="+ v3.x);
			sb.Append("|ry="+ v3.y);
			sb.Append("|rz="+ v3.z);

			newXmlEle.SetAttribute("content",sb.ToString());
			
			//添加到data节点
			firstNode.AppendChild (newXmlEle);
			//添加到根节点
			root.AppendChild(firstNode);
		}

		return doc.OuterXml;
	}

	/// <summary>
	/// Splits on '|' and then on '='. A duplicate key makes Hashtable.Add throw, and a pair without
	/// '=' fails at index 1.
	/// </summary>
	private  Hashtable splitArray(string content){

		Hashtable splitHash = new Hashtable();

		string[] temp1 = content.Split('|');

		foreach(string s in temp1){
			string[] temp2 = s.Split('=');
			splitHash.Add(temp2[0],temp2[1]);
		}

		return splitHash;
	}

	private  void FreezeRigidBodyConstraint(GameObject GameObj){
		// Keeps a rebuilt coin still at its restored transform.
		GameObj.rigidbody.constraints = RigidbodyConstraints.FreezeAll ;
	}

	private  void FreeRigidBodyConstraint(GameObject GameObj){
		// Clears all constraints so the coin moves freely under physics.
		GameObj.rigidbody.constraints = RigidbodyConstraints.None;
	}
}
