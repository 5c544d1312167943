// The engine's part: the logo scene, the "CoinPusher" scene and the prefabs, built in code as
// Unity would load them, with the values a scene gives the public fields. Art is a blank
// placeholder.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes {
	static Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	static Transform[] prizes, props;

	public static void Register() {
		Host.scenes["Logo"] = LogoScene;
		Host.scenes["CoinPusher"] = GameScene;
		Prefab("SelfCoin", "Coin");
		prizes = Enumerable.Range(0, 24).Select(i => Prefab(i / 4 + "-" + i % 4, "Price")).ToArray();
		props = new[] { "ShakeCoin", "BulldozerCoin", "WallCoin" }.Select(n => Prefab(n, "Prop")).ToArray();
	}

	static GameObject Piece(string name, string tag) {
		GameObject go = new GameObject(name) { tag = tag };
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		return go;
	}

	static Transform Prefab(string name, string tag) {
		GameObject go = Piece(name, tag);
		Host.Prefab("Prefabs/" + name, go);
		return go.transform;
	}

	// The object at a "Parent/Child" path, made with its parents the first time it is named.
	static GameObject Obj(string path) {
		if (!made.TryGetValue(path, out GameObject go)) {
			int slash = path.LastIndexOf('/');
			go = made[path] = new GameObject(path.Substring(slash + 1));
			if (slash > 0) go.transform.parent = Obj(path.Substring(0, slash)).transform;
		}
		return go;
	}

	static GameObject Obj(string path, float x, float y, float z) {
		GameObject go = Obj(path);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject Hidden(string path) {
		GameObject go = Obj(path);
		go.SetActive(false);
		return go;
	}

	static T Add<T>(string path) where T : Component {
		return Obj(path).GetComponent<T>() ?? Obj(path).AddComponent<T>();
	}

	static UILabel Label(string path) {
		return Add<UILabel>("UI Root/" + path);
	}

	static UISprite Sprite(string path) {
		return Add<UISprite>("UI Root/" + path);
	}

	static Texture2D Texture(string name) {
		return new Texture2D { name = name };
	}

	static void LogoScene() {
		made.Clear();
		UITexture texture = Add<UITexture>("UI Root/Logo");
		texture.width = 1536;
		texture.height = 2048;
		Logo logo = Add<Logo>("UI Root/Logo");
		logo.logo = texture;
		logo.en_tex_2048 = Texture("logo_en_2048");
		Add<LoadScene>("Loader");
		Add<CheckNetWork>("Loader");
	}

	static void GameScene() {
		made.Clear();
		GameObject mainCamera = Obj("Main Camera", 0, 0, -10);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 10;
		Add<Camera>("UI Root/Camera");
		foreach (string sound in "GetCoin GetPrice GetDaoJu1 GetDaoJu2 GetDaoJu3 Coin2 Coin3 LevelUp QiangBi DaTui ZhenDong BulldozerSound".Split(' ')) {
			Add<AudioSource>("Audio/" + sound);
		}

		// The table: the coin slot is at screen point (384, 896) of a 768x1024 screen.
		GameObject slot = Obj("CoinSpawner#", 0, 7.5f, 0);
		slot.layer = 8;
		slot.AddComponent<Collider>().size = new Vector3(6, 1, 1);
		for (int i = 1; i <= 5; i++) {
			Obj("CoinSpawnerPos" + i, i - 3, 6, 1);
			Obj("ExchangeCoinSpawnerPoss/CoinSpawnerPos" + i, i - 3, 6, 3);
			Obj("PropSpawnerPos" + i, i - 3, 6, 2);
		}
		Obj("PosPrizesSpawner", 0, 6, 2);
		for (int i = 0; i < 3; i++) {
			Piece("SelfCoin", "Coin").transform.parent = Obj("SelfCoins").transform;
		}
		foreach (string trigger in new[] { "Collector", "SideLeft", "SideRight", "PlaySound#" }) Add<Collider>(trigger);
		Add<DestoryObject>("SideLeft");
		Add<DestoryObject>("SideRight");
		PlaySound playSound = Add<PlaySound>("PlaySound#");
		playSound.bulldozer = Add<AudioSource>("Audio/BulldozerSound");
		playSound.ui_music = Sprite("Settings/Music");
		Add<PlayGameHandler>("PlayGame");
		Add<GoogleMobileAdsHandler>("Admob");
		Add<ShakeControls>("ShakePlane");
		Add<Animation>("ShakePlane");
		Add<Animation>("BulldozerIdle");
		Add<Animation>("Bulldozer");
		Add<PropSound>("Bulldozer");
		Hidden("Bulldozer");
		Obj("Wall", 26.53407f, -6.48187f, -14.99821f);

		// The UI: dialogs start closed.
		foreach (string dialog in new[] { "GoShop", "Shop", "Prizes", "TipsWelcome", "Settings", "Quit", "LevelUp", "GetCoin", "GetPrizes", "LoadingMask", "FBLoading" }) {
			Hidden("UI Root/" + dialog);
		}
		Add<AnimHandler>("UI Root/GoShop");
		Add<AnimHandler>("UI Root/LevelUp");
		Add<DestAnimHandler>("UI Root/LevelUp");
		Add<UISpriteAnimation>("UI Root/LevelUp/Sprite");
		foreach (string got in new[] { "GetCoin", "GetPrizes" }) {
			Add<DestAnimHandler>("UI Root/" + got);
			Hidden("UI Root/" + got + "/Sprite");
		}
		Obj("UI Root/Tutorial");
		Obj("UI Root/LoadingMask/Loading");
		UISprite video = Sprite("VideoCoin");
		Add<Collider2D>("UI Root/VideoCoin");
		ADCVideoHandler videoHandler = Add<ADCVideoHandler>("UI Root/VideoCoin");
		videoHandler.us_video_coin = video;
		videoHandler.loading = Obj("UI Root/VideoCoin/Loading").transform;
		MyLocalization localization = Add<MyLocalization>("UI Root/Localization");
		localization.WelcomDialog = Add<UITexture>("UI Root/TipsWelcome/Image");
		localization.tex_zh = Texture("welcome_zh");
		localization.tex_jp = Texture("welcome_jp");
		localization.tex_en = Texture("welcome_en");
		localization.ui_zh = Sprite("Settings/ZH");
		localization.ui_jp = Sprite("Settings/JP");
		localization.ui_en = Sprite("Settings/EN");

		// The scripts.
		GameObject s = Obj("ScriptObject");
		CoinManager coinManager = s.AddComponent<CoinManager>();
		CoinSpawner coinSpawner = s.AddComponent<CoinSpawner>();
		Experience experience = s.AddComponent<Experience>();
		PrizesManager prizesManager = s.AddComponent<PrizesManager>();
		PrizesSpawner prizesSpawner = s.AddComponent<PrizesSpawner>();
		PropControls propControls = s.AddComponent<PropControls>();
		StorePlugin storePlugin = s.AddComponent<StorePlugin>();
		s.AddComponent<ButtonScripts>();
		s.AddComponent<OpenIABHandler>();
		UIHandler uiHandler = s.AddComponent<UIHandler>();
		s.AddComponent<PlayerPrefsCon>();
		s.AddComponent<FixedRecord>();
		videoHandler.coinManager = coinManager;

		coinManager.CoinLable = Label("Coins");
		coinManager.coinSpawner = coinSpawner;
		coinSpawner.coinManager = coinManager;
		coinSpawner.tuPianGameObject = Enumerable.Range(0, 5).Select(i => Obj("UI Root/DropIcons/Icon" + i)).ToArray();
		coinSpawner.GMDialog = uiHandler.GMDialog = Obj("UI Root/GoShop");
		coinSpawner.ShopDialog = uiHandler.ShopDialog = Obj("UI Root/Shop");
		coinSpawner.PrizesDialog = uiHandler.PrizesDialog = Obj("UI Root/Prizes");
		coinSpawner.TipsWelcomeDialog = uiHandler.TipsWelcomeDialog = Obj("UI Root/TipsWelcome");
		coinSpawner.SettingsDialog = Obj("UI Root/Settings");
		coinSpawner.QuitDialogObj = uiHandler.QuitMaskObj = Obj("UI Root/Quit");
		coinSpawner.lab_timer = Label("Timer");
		uiHandler.lab_addCoins = Label("TipsWelcome/AddCoins");

		experience.LevelUpObj = Obj("UI Root/LevelUp");
		experience.level_lable = Label("Level");
		experience.currEXP_lable = Label("Exp");
		experience.maxEXP_lable = Label("MaxExp");
		experience.currEXP_Progress = Add<UIProgressBar>("UI Root/ExpBar");

		prizesManager.t_Rings = Labels("Ring");
		prizesManager.t_Gems = Labels("Gem");
		prizesManager.t_Golds = Labels("Gold");
		prizesManager.t_Keys = Labels("Key");
		prizesManager.t_Bullets = Labels("Bullet");
		prizesManager.t_Locks = Labels("Lock");
		prizesManager.sprite_Rings = Sprites("Ring", 4);
		prizesManager.sprite_Gems = Sprites("Gem", 4);
		prizesManager.sprite_Golds = Sprites("Gold", 4);
		prizesManager.sprite_Keys = Sprites("Key", 4);
		prizesManager.sprite_Bullets = Sprites("Bullet", 4);
		prizesManager.sprite_Locks = Sprites("Lock", 4);
		prizesManager.changeCoins = Sprites("Coin", 6);
		prizesManager.changeShake = Sprites("Prop", 6);

		prizesSpawner.prizes = prizes;
		prizesSpawner.propCoins = props;

		propControls.shakePlane = Obj("ShakePlane");
		propControls.guiCamera = Obj("UI Root/Camera");
		propControls.mainCamera = mainCamera;
		propControls.wallProp = Obj("Wall");
		propControls.uptime = 10;
		propControls.bullDozerProp = Obj("BulldozerIdle");
		propControls.bullDozer = Obj("Bulldozer");
		propControls.props = props;
		propControls.propSpawnerPos = Enumerable.Range(1, 5).Select(i => Obj("PropSpawnerPos" + i).transform).ToArray();

		storePlugin.loadingMask = Obj("UI Root/LoadingMask");
		storePlugin.FBLoadingPic = Obj("UI Root/FBLoading");

		Collector collector = Add<Collector>("Collector");
		collector.GetCoinObj = Obj("UI Root/GetCoin");
		collector.GetPrizesObj = Obj("UI Root/GetPrizes");
	}

	// The prizes dialog: a label and a sprite for each piece of a set.
	static UILabel[] Labels(string set) {
		return Enumerable.Range(0, 4).Select(i => Label("Prizes/" + set + i)).ToArray();
	}

	static UISprite[] Sprites(string set, int count) {
		return Enumerable.Range(0, count).Select(i => Sprite("Prizes/" + set + i)).ToArray();
	}
}
