// The start: the game scene's core: the singletons, the inspector data, the boxers and the menus.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public partial class GameScene
{
	// What the other parts set their jobs' inspector values on (all made by BuildCore).
	public Camera mainCamera;				// tagged MainCamera, carries the camera FSM and GameCamera
	public PlayMakerFSM cameraFsm;
	public GameObject guiCamera;			// Constants._guiCamera; the UI managers sit under it
	public PlayMakerFSM gameFsm;			// GameManager's FSM
	public StringTable stringTable;
	public UIManager uiManager;
	public Scheduler scheduler;
	public SoundManager soundManager;
	public TimeScaleManager timeScaleManager;
	public GameCamera gameCamera;
	public InputManager inputManager;
	public AudienceManager audienceManager;
	public RankData rankData;
	public UIMessageBox messageBox;
	public UnManagedMessageBox unmanagedMessageBox;
	public WeekEventManager weekEventManager;
	public WeekEventService weekEventService;
	public AttendanceUIGroup attendanceUI;		// its panel, calendar and buttons are the social part's
	public PurchaseManager purchaseManager;
	public SkillManager skillManager;		// on the Constants._Skills prefab
	public GameObject playerPrefab;			// GameManager._playerPrefab / _enemyPrefab (CoreBoxerPrefab)
	public GameObject enemyPrefab;
	public MenuMode menuMode;
	public CareerMode careerMode;
	public CareerManageMode careerManageMode;
	public ShopMode shopMode;
	public RegisterMode registerMode;
	public PubMode pubMode;
	public AwardMode awardMode;
	public UIMainMenuPanel mainMenu;		// "Panel_Main_Village"
	public Transform panels;				// the UIPanelManager's transform: scene panels go under it

	/// <summary>Seconds the menu fade of the game FSM takes before OnMenuFadeIn (and as long again to OnMenuFadeInEnd).</summary>
	public const float CoreFadeTime = 0.2f;

	/// <summary>Popups shown at load (so they wake and set their instance) and hidden before anything starts.</summary>
	public List<GameObject> hiddenAtStart = new List<GameObject>();

	/// <summary>Scene panels shown at load (so they start with the scene) and dismissed after the first frame
	/// unless brought in by then, as EZGUI's panel manager does with all but its first panel.</summary>
	public List<GameObject> dismissedAfterStart = new List<GameObject>();

	void BuildCore()
	{
		// First object: its Awake runs before every other one (see CoreSceneLoad).
		Make.Comp<CoreSceneLoad>("CoreSceneLoad", null).scene = this;

		CoreCameras();
		CoreSingletons();
		CoreConstants();
		CoreGameManager();
		CoreGui();
		CoreMainMenu();
		CoreRegistration();
		CoreOptions();
	}

	void CoreCameras()
	{
		GameObject main = Make.Obj("Main Camera", null);
		main.tag = "MainCamera";
		mainCamera = main.AddComponent<Camera>();
		cameraFsm = main.AddComponent<PlayMakerFSM>();
		gameCamera = main.AddComponent<GameCamera>();
		// The camera graph's "CameraWorkEnd": back to the menu view (nothing in the code to call).
		cameraFsm.AddTransition("CameraWorkEnd", "Menu", null);

		guiCamera = Make.Obj("GUI Camera", null);
		guiCamera.AddComponent<Camera>();
		uiManager = guiCamera.AddComponent<UIManager>();
		panelManager = Make.Comp<UIPanelManager>("UIPanelManager", guiCamera.transform);
		panels = panelManager.transform;
	}

	void CoreSingletons()
	{
		stringTable = Make.Comp<StringTable>("StringTable", null);
		stringTable._stringTableText = CoreStringAsset();
		resourceManager = Make.Comp<ResourceManager>("ResourceManager", null);
		scheduler = Make.Comp<Scheduler>("Scheduler", null);
		soundManager = Make.Comp<SoundManager>("SoundManager", null);
		timeScaleManager = Make.Comp<TimeScaleManager>("TimeScaleManager", null);
		inputManager = Make.Comp<InputManager>("InputManager", null);
		audienceManager = Make.Comp<AudienceManager>("AudienceManager", null);
		rankData = Make.Comp<RankData>("RankData", null);
		Make.Comp<WWW2Manager>("WWW2Manager", null);
		Make.Comp<GarbageCollector>("GarbageCollector", null);

		shopData = Make.Comp<ShopData>("ShopData", null);
		// The items are the meta part's; no default part is worn unless it says so (0 would be item 0).
		for (int i = 0; i < shopData._DefaultParts.Length; ++i)
			shopData._DefaultParts[i] = -1;

		weekEventManager = Make.Comp<WeekEventManager>("WeekEventManager", null);
		weekEventService = weekEventManager.gameObject.AddComponent<WeekEventService>();

		// Its store and coin types are the social part's.
		purchaseManager = Make.Comp<PurchaseManager>("PurchaseManager", null);
	}

	void CoreConstants()
	{
		// Arrays and data objects left unset here are empty (CoreFill); the other parts set their tables
		// (the fight's, the leagues, missions, achievements, skills).
		constants = Make.Comp<Constants>("Constants", null);
		constants._guiCamera = guiCamera;

		// Experience to reach each next level, and the cash a bought level-up costs there.
		int[] exp = { 100, 300, 600, 1000, 1500, 2100, 2800, 3600, 4500 };
		constants._levels = new LevelInfo[exp.Length];
		for (int i = 0; i < exp.Length; ++i)
		{
			constants._levels[i] = new LevelInfo();
			constants._levels[i]._exp = exp[i];
			constants._levels[i]._cash = 5 + i * 5;
		}

		constants._enemyAttributeTable = new EnemyAttribute[]
		{
			CoreBoxer("Tiger", "us", 100),
			CoreBoxer("Pierre", "fr", 200),
			CoreBoxer("Jones", "gb", 300),
			CoreBoxer("Acosta", "ar", 400),
		};

		// The skill shop's skills live on this prefab; GameManager.Start instantiates it.
		GameObject skills = Make.Obj("Skills", null);
		skillManager = skills.AddComponent<SkillManager>();
		constants._Skills = Make.Prefab("Core/Skills", skills);

		// Where the fight and the shop put the boxers and the camera.
		constants._InGameTM = Make.Obj("InGame", null).transform;
		foreach (string name in new string[] { "Camera", "1P", "2P" })
			Make.Obj(name, constants._InGameTM);
		constants._ShopTM = Make.Obj("Shop", null).transform;
		foreach (string name in new string[] { "Player_Menu", "Camera_Menu", "Player_Common" })
			Make.Obj(name, constants._ShopTM);
		for (ShopItemInfo.ItemType t = 0; t < ShopItemInfo.ItemType.TOTAL_COUNT; ++t)
			Make.Obj("Camera_" + t, constants._ShopTM);
	}

	void CoreGameManager()
	{
		GameObject go = Make.Obj("GameManager", null);
		gameFsm = go.AddComponent<PlayMakerFSM>();
		gameManager = go.AddComponent<GameManager>();
		playerPrefab = CoreBoxerPrefab("Player", Athlete.Type.PLAYER);
		enemyPrefab = CoreBoxerPrefab("Enemy", Athlete.Type.ENEMY);
		gameManager._playerPrefab = playerPrefab;
		gameManager._enemyPrefab = enemyPrefab;

		Transform modes = Make.Obj("GameModes", go.transform).transform;
		menuMode = Make.Comp<MenuMode>("MenuMode", modes);
		careerMode = Make.Comp<CareerMode>("CareerMode", modes);
		careerManageMode = Make.Comp<CareerManageMode>("CareerManageMode", modes);
		shopMode = Make.Comp<ShopMode>("ShopMode", modes);
		registerMode = Make.Comp<RegisterMode>("RegisterMode", modes);
		pubMode = Make.Comp<PubMode>("PubMode", modes);
		awardMode = Make.Comp<AwardMode>("AwardMode", modes);
		gameManager._gameModes = new GameMode[] { menuMode, careerMode, careerManageMode, shopMode, registerMode, pubMode, awardMode };

		// The game graph: the title ends in the main menu, or on a first run in the player's registration,
		// whose success sends "continue"; "menu" fades, changes the mode at the fade-in and ends the fade.
		// (The fight's part adds the match's states: "match", "corner", and "continue" from "Corner".)
		gameFsm.AddTransition("title_end", "MainTitleEnd", delegate { gameManager.OnMainTitleEnd(); });
		gameFsm.AddTransition("register", "Register", delegate { gui.PopupRegisterPlayer(); });
		gameFsm.AddTransition("Register", "continue", "MainTitleEnd", delegate { gameManager.OnMainTitleEnd(); });
		gameFsm.AddTransition("menu", "MenuFade", delegate
		{
			gameManager.Invoke("OnMenuFadeIn", CoreFadeTime);
			gameManager.Invoke("OnMenuFadeInEnd", 2 * CoreFadeTime);
		});
	}

	/// <summary>
	/// A boxer prefab: an Athlete of that type with its head and a model whose Animation has the clips
	/// every boxer plays (the fight's part adds the punches' clips and what else it needs).
	/// </summary>
	public GameObject CoreBoxerPrefab(string name, Athlete.Type type)
	{
		GameObject go = Make.Obj(name, null);
		Athlete athlete = go.AddComponent<Athlete>();
		athlete._type = type;
		go.AddComponent<Multiparts>();
		Transform head = Make.Obj("Head", go.transform).transform;
		head.localPosition = new Vector3(0, 1.6f, 0);
		athlete._dummyHead = head;
		Animation anim = Make.Comp<Animation>("Model", go.transform);
		foreach (string clip in new string[] { "Idle", "Guard", "WeavingL", "WeavingR", "Hit", "Groggy", "Down", "StandUp", "Ceremony", "Provoke" })
			anim.AddClip(new AnimationClip(clip, 1f), clip);
		return Make.Prefab("Core/" + name, go);
	}

	static EnemyAttribute CoreBoxer(string name, string country, int rankingPoint)
	{
		EnemyAttribute boxer = new EnemyAttribute();
		boxer._Name = name;
		boxer._Country = country;
		boxer._RankingPoint = rankingPoint;
		return boxer;
	}

	void CoreGui()
	{
		gui = Make.Comp<GUIEventHandler>("GUIEventHandler", null);
		gui._uiManager = uiManager;
		gui._uiPanelManager = panelManager;

		messageBox = CoreMessageBox(panels, "Popup_MessageBox", "");
		hiddenAtStart.Add(messageBox.gameObject);
		unmanagedMessageBox = CoreUnManagedMessageBox(guiCamera.transform);

		attendanceUI = Make.Comp<AttendanceUIGroup>("AttendanceUIGroup", null);
	}

	/// <summary>A UIMessageBox: title, message, and the Yes/No/close (OK) buttons it wires itself.</summary>
	public static UIMessageBox CoreMessageBox(Transform parent, string name, string buttonPrefix)
	{
		UIMessageBox box = Make.Comp<UIMessageBox>(name, parent);
		box._spriteTitle = new SpriteText[] { Make.Text(box.transform, "Title", "") };
		box._spriteMessage = new SpriteText[] { Make.Text(box.transform, "Message", "") };
		box._txtTitle = new SysFontText[0];
		box._txtMessage = new SysFontText[0];
		box._btnYes = CoreButton(box.transform, "Btn_" + buttonPrefix + "Yes", null, null, StringTable.StringId.Menu_BtnName_Yes);
		box._btnNo = CoreButton(box.transform, "Btn_" + buttonPrefix + "No", null, null, StringTable.StringId.Menu_BtnName_No);
		box._btnClose = CoreButton(box.transform, "Btn_" + buttonPrefix + "OK", null, null, StringTable.StringId.Menu_BtnName_OK);
		return box;
	}

	/// <summary>The message box outside the panels (it hides itself when it wakes); a UIPanel lets `show` list it.</summary>
	static UnManagedMessageBox CoreUnManagedMessageBox(Transform parent)
	{
		UnManagedMessageBox box = Make.Comp<UnManagedMessageBox>("Popup_Notice", parent);
		box.gameObject.AddComponent<UIPanel>();
		box._spriteTitle = new SpriteText[] { Make.Text(box.transform, "Title", "") };
		box._spriteMessage = new SpriteText[] { Make.Text(box.transform, "Message", "") };
		box._txtTitle = new SysFontText[0];
		box._txtMessage = new SysFontText[0];
		box._btnYes = CoreButton(box.transform, "Btn_NoticeYes", null, null, StringTable.StringId.Menu_BtnName_Yes);
		box._btnNo = CoreButton(box.transform, "Btn_NoticeNo", null, null, StringTable.StringId.Menu_BtnName_No);
		box._btnClose = CoreButton(box.transform, "Btn_NoticeOK", null, null, StringTable.StringId.Menu_BtnName_OK);
		return box;
	}

	/// <summary>The village: every mode and menu of the game starts from one of its buttons.</summary>
	void CoreMainMenu()
	{
		mainMenu = Make.Comp<UIMainMenuPanel>("Panel_Main_Village", panels);
		dismissedAfterStart.Add(mainMenu.gameObject);
		gui._mainMenuPanel = mainMenu;
		Transform t = mainMenu.transform;

		UIButton quick = CoreButton(t, "Btn_QuickMatch", gui, "OnMenuQuickMatch", StringTable.StringId.Null);
		mainMenu._ArcadeMenu = Make.Text(quick.transform, "Btn_QuickMatch", "").gameObject;
		UIButton league = CoreButton(t, "Btn_League", gui, "OnMenuLeagueSelect", StringTable.StringId.Null);
		mainMenu._LeagueMenu = Make.Text(league.transform, "Btn_League", "").gameObject;
		mainMenu.buttonLeague = new UIButton[] { league };
		mainMenu.ballonLeague = new GameObject[0];
		mainMenu.graveyard = CoreButton(t, "Btn_Graveyard", gui, "OnMenuPubMode", StringTable.StringId.Menu_Main_Play_Pub);
		CoreButton(t, "Btn_Challenger", gui, "OnMainBoxerReg", StringTable.StringId.Menu_Main_Play_BoxerRegistration);
		UIButton items = CoreButton(t, "Btn_Items", gui, "OnMainItem", StringTable.StringId.Menu_Costume);
		UIButton skills = CoreButton(t, "Btn_Skills", gui, "OnMenuShopSkill", StringTable.StringId.Menu_Skill);
		// The modes' "new" badges, each shown while its notice is set.
		CoreBadge<ShowHideNewIcon>(mainMenu._ArcadeMenu.transform)._EventName = "ArcadeMode";
		CoreBadge<ShowHideNewIcon>(mainMenu._LeagueMenu.transform)._EventName = "LeagueMode";
		CoreBadge<ShowHideNewIcon>(mainMenu.graveyard.transform)._EventName = "PubMode";
		CoreBadge<ShowHideNewIcon>(items.transform)._EventName = "Costume";
		CoreBadge<ShowHideNewIcon>(skills.transform)._EventName = "Skill";
		CoreButton(t, "Btn_Training", gui, "OnMenuTraining", StringTable.StringId.Menu_Training);
		CoreButton(t, "Btn_Stats", gui, "OnMenuStats", StringTable.StringId.Menu_Main_Stats);
		CoreButton(t, "Btn_Achievements", gui, "OnMenuMission", StringTable.StringId.Menu_BtnName_Achv);
		CoreButton(t, "Btn_Options", gui, "OnMenuOption", StringTable.StringId.Menu_BtnName_Option);
		mainMenu._HelperVersion = CoreLabel(t, "Text_Version", StringTable.StringId.Credit_GameVersion);
	}

	/// <summary>The first run's registration: the name, then the country (runtime panels by tag).</summary>
	void CoreRegistration()
	{
		UIPanelPlayerName name = CoreRuntimePanel<UIPanelPlayerName>("PanelPlayerName");
		CoreLabel(name.transform, "Text_Title", StringTable.StringId.Online_Login_PopupTitle);
		name.nameInput = Make.Comp<UITextField>("Input_Name", name.transform);
		CoreButton(name.transform, "Btn_Next", name, "OnNext", StringTable.StringId.Menu_Next);
		Tagged("PanelPlayerName", name.gameObject);

		UIPanelPlayerCountry country = CoreRuntimePanel<UIPanelPlayerCountry>("PanelPlayerCountry");
		CoreLabel(country.transform, "Text_Title", StringTable.StringId.PopUP_SelectCountry);
		country.listCountry = Make.Comp<UIScrollList>("List_Country", country.transform);
		string[][] countries =
		{
			new string[] { "United_States_of_America", "us" }, new string[] { "United_Kingdom", "gb" },
			new string[] { "France", "fr" }, new string[] { "Germany", "de" }, new string[] { "Spain", "es" },
			new string[] { "Italy", "it" }, new string[] { "Japan", "jp" }, new string[] { "South_Korea", "kr" },
			new string[] { "Brazil", "br" }, new string[] { "Mexico", "mx" },
		};
		List<PrefabListItem> items = new List<PrefabListItem>();
		foreach (string[] c in countries)
		{
			CountryUIListItem item = Make.Comp<CountryUIListItem>(c[0], null);
			item._countryCode = c[1];
			CoreText(item.gameObject, (StringTable.StringId)Enum.Parse(typeof(StringTable.StringId), "Common_Contry_" + c[0]));
			PrefabListItem entry = new PrefabListItem();
			entry.item = Make.Prefab("Core/Country/" + c[0], item.gameObject);
			items.Add(entry);
		}
		country.listCountry.prefabItems = items.ToArray();
		CoreButton(country.transform, "Btn_Back", country, "OnBack", StringTable.StringId.Menu_Button_Back);
		CoreButton(country.transform, "Btn_Next", country, "OnNext", StringTable.StringId.Menu_Next);
		Tagged("PanelPlayerCountry", country.gameObject);
	}

	/// <summary>The options (J26): the toggles save at once; Back goes to the main menu.</summary>
	void CoreOptions()
	{
		UIPanelOptions options = CoreRuntimePanel<UIPanelOptions>("Panel_Main_Option");
		Transform t = options.transform;
		CoreLabel(t, "Text_Title", StringTable.StringId.Menu_Main_Option);
		options._bgm = CoreToggle(t, "Btn_Music", options, "OnOptionBgm", StringTable.StringId.Menu_Main_Option_BGM);
		options._sound = CoreToggle(t, "Btn_Sound", options, "OnOptionSound", StringTable.StringId.Menu_Main_Option_Sound);
		options._vibration = CoreToggle(t, "Btn_Vibration", options, "OnOptionVibration", StringTable.StringId.Menu_Main_Option_Vibration);
		options._tutorial = CoreToggle(t, "Btn_Tutorial", options, "OnOptionTutorial", StringTable.StringId.Menu_Main_Option_Tutorial);
		options._localPush = CoreToggle(t, "Btn_Notifications", options, "OnOptionLocalPush", StringTable.StringId.Menu_Main_Option_LocalPush);
		options._version = CoreLabel(t, "Text_Version", StringTable.StringId.Credit_GameVersion);
		options._builds = CoreLabel(t, "Text_Build", StringTable.StringId.Credit_BuildVersion);
		options._csode = CoreLabel(t, "Text_CSCode", StringTable.StringId.Credit_CSCODE);
		CoreButton(t, "Btn_Back", options, "OnBack", StringTable.StringId.Menu_Button_Back);
		Tagged("Panel_Main_Option", options.gameObject);
	}

	/// <summary>A panel for a runtime prefab (hidden until brought in); once built, Tagged serves it.</summary>
	public static T CoreRuntimePanel<T>(string name) where T : UIPanelBase
	{
		T panel = Make.Comp<T>(name, null);
		panel.gameObject.SetActive(false);
		return panel;
	}

	/// <summary>A button whose tap invokes method on target, its label (if any) the string table's text.</summary>
	public static UIButton CoreButton(Transform parent, string name, MonoBehaviour target, string method, StringTable.StringId label)
	{
		UIButton b = Make.Button(parent, name, target, method);
		if (StringTable.StringId.Null != label)
			CoreText(b.gameObject, label);
		return b;
	}

	/// <summary>An on/off toggle (state 0 is on) invoking method on target.</summary>
	public static UIStateToggleBtn CoreToggle(Transform parent, string name, MonoBehaviour target, string method, StringTable.StringId label)
	{
		UIStateToggleBtn b = Make.Comp<UIStateToggleBtn>(name, parent);
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		CoreText(b.gameObject, label);
		return b;
	}

	/// <summary>A label showing the string table's text for id.</summary>
	public static SpriteTextHelper CoreLabel(Transform parent, string name, StringTable.StringId id)
	{
		return CoreText(Make.Obj(name, parent), id);
	}

	/// <summary>A "new" badge on the control (or label) parent: a plain object, its art missing; show prints it as NEW.</summary>
	public static T CoreBadge<T>(Transform parent) where T : Component
	{
		return Make.Comp<T>("NewIcon", parent);
	}

	/// <summary>Gives go a SpriteText that shows the string table's text for id.</summary>
	public static SpriteTextHelper CoreText(GameObject go, StringTable.StringId id)
	{
		go.AddComponent<SpriteText>();
		SpriteTextHelper helper = go.AddComponent<SpriteTextHelper>();
		helper.stringId = id;
		helper.stringIdTextField = "";
		return helper;
	}

	/// <summary>The StringTable's text asset: only its name counts outside the editor (GameData serves the tables).</summary>
	public static TextAsset CoreStringAsset()
	{
		TextAsset asset = new TextAsset(new byte[0]);
		asset.name = GameData.StringTableName;
		return asset;
	}

	/// <summary>
	/// What Unity's serializer gives every loaded object: the fields it serializes (public or [SerializeField])
	/// that are still null get an empty string, an empty array or list, or a new [Serializable] object
	/// (filled the same way, to its depth limit). References to engine objects stay as set.
	/// </summary>
	public static void CoreFill(object target)
	{
		CoreFill(target, 0);
	}

	public static void CoreFill(GameObject root)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
			CoreFill(c, 0);
	}

	static void CoreFill(object target, int depth)
	{
		if (null == target || depth > 7)
			return;
		for (Type t = target.GetType(); null != t && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(UnityEngine.Object) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					continue;
				object value = f.GetValue(target);
				Type ft = f.FieldType;
				if (null == value)
				{
					value = CoreNew(ft);
					if (null == value)
						continue;
					f.SetValue(target, value);
				}
				if (ft.IsArray)
				{
					foreach (object e in (Array)value)
						if (null != e && CoreSerializable(e.GetType()))
							CoreFill(e, depth + 1);
				}
				else if (CoreSerializable(ft))
				{
					CoreFill(value, depth + 1);
				}
			}
		}
	}

	static bool CoreSerializable(Type t)
	{
		return t.IsClass && !t.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(string)
			&& !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType
			&& null != t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
	}

	static object CoreNew(Type t)
	{
		if (t == typeof(string))
			return "";
		if (t.IsArray && 1 == t.GetArrayRank())
			return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			return Activator.CreateInstance(t);
		if (t == typeof(AnimationCurve))
			return new AnimationCurve();
		if (CoreSerializable(t))
			return Activator.CreateInstance(t, true);
		return null;
	}
}

/// <summary>
/// The scene's loader, its first object: at load it gives every object what Unity's serializer would
/// (GameScene.CoreFill) before any other Awake; it hides the popups before anything starts and dismisses the
/// started scene panels after the first frame; at the second frame it plays the title: the main menu, or
/// the player's registration on a first run (the game FSM's "registered").
/// </summary>
public class CoreSceneLoad : MonoBehaviour
{
	public GameScene scene;
	int _frame;

	void Awake()
	{
		foreach (GameObject go in Engine.AllObjects())
			foreach (Component c in go.GetComponents<Component>())
				GameScene.CoreFill(c);
		foreach (ResourceManager.TaggedResource res in scene.tagged)
			if (res._resource is GameObject)
				GameScene.CoreFill((GameObject)res._resource);
		foreach (GameObject prefab in new GameObject[] { scene.constants._Skills, scene.playerPrefab, scene.enemyPrefab })
			GameScene.CoreFill(prefab);
	}

	void Start()
	{
		foreach (GameObject go in scene.hiddenAtStart)
			go.SetActiveRecursively(false);
	}

	void LateUpdate()
	{
		if (1 == ++_frame)
		{
			foreach (GameObject go in scene.dismissedAfterStart)
				if (go.GetComponent<UIPanelBase>() != scene.panelManager.CurrentPanel)
					go.SetActiveRecursively(false);
			return;
		}
		enabled = false;
		bool registered = scene.gameFsm.FsmVariables.GetFsmBool("registered").Value;
		scene.gameFsm.Fsm.Event(registered ? "title_end" : "register");
	}
}
