// Small helpers the scene builders share: objects, components, clickable objects, labels, sprites, clips, and the
// objects the scenes hold: the Encryption Manager, the main camera, the menu music, the persistent managers, the
// menus' MessagePopup and scene buttons. A new child keeps its world position: place children before moving a
// parent.
using UnityEngine;

namespace Host
{
	public static class Common
	{
		public static GameObject Obj(string name, Transform parent = null, string tag = null)
		{
			GameObject go = new GameObject(name);
			if(parent != null) go.transform.parent = parent;
			if(tag != null) go.tag = tag;
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		// A clickable object: NGUI clicks need an enabled collider.
		public static GameObject Button(string name, Transform parent = null)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<BoxCollider>();
			return go;
		}

		public static UILabel Label(string name, Transform parent, string text)
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

		public static Animation Clips(GameObject go, float length, params string[] names)
		{
			Animation a = Comp<Animation>(go);
			foreach(string n in names) a.AddClip(new AnimationClip(n, length), n);
			return a;
		}

		// The start levels the boost button offers; the Encryption Manager checks the same list.
		public static BoostLevel[] SkipLevels()
		{
			return new BoostLevel[]
			{
				new BoostLevel { level = 1, cost = 0 },
				new BoostLevel { level = 5, cost = 100 },
				new BoostLevel { level = 10, cost = 250 },
			};
		}

		public static T Comp<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

		// A clickable NGUI button (collider and UIButton) with a child label.
		public static GameObject UIButton(string name, Transform parent, string text = null)
		{
			GameObject go = Button(name, parent);
			go.AddComponent<UIButton>();
			if(text != null) Label("Label", go.transform, text);
			return go;
		}

		public static UISprite Sprite(string name, Transform parent, string spriteName = "") { return Sprite<UISprite>(name, parent, spriteName); }

		public static T Sprite<T>(string name, Transform parent, string spriteName = "") where T : UISprite
		{
			T s = Add<T>(name, parent);
			s.spriteName = spriteName;
			return s;
		}

		// The camera every scene holds (MusicManager follows the object named "Main Camera").
		public static Camera MainCamera()
		{
			GameObject go = Obj("Main Camera", null, "MainCamera");
			go.transform.position = new Vector3(0f, 1f, -10f);
			return go.AddComponent<Camera>();
		}

		// The menu music; the first one made (isMenu) is kept across the menu scenes, later copies destroy
		// themselves.
		public static MusicManager MusicManager()
		{
			GameObject go = Obj("Music Manager");
			go.AddComponent<AudioSource>();
			MusicManager mm = go.AddComponent<MusicManager>();
			mm.isMenu = true;
			mm.menuMusic = Clip("MenuMusic", 60f);
			mm.buttonClips = new[] { Clip("ButtonClick1", 0.2f), Clip("ButtonClick2", 0.2f) };
			mm.buttonClipsVolume = new[] { 1f, 1f };
			mm.shockwaveClip = Clip("Shockwave");
			mm.infuriateClip = Clip("Infuriate");
			mm.caneTimeClip = Clip("CaneTime");
			return mm;
		}

		// The managers the menu creates once and keeps (their scripts call DontDestroyOnLoad and destroy later
		// copies).
		public static void PersistentManagers()
		{
			Add<MetricManager>("Metric Manager");
			Add<AndroidAchievements>("Android Achievements");
			Add<SocialNetworkManager>("Social Network Manager");
			Add<MainMenuAnimate>("Main Menu Animate");
			Add<PassScoreData>("Pass Score Data");
		}

		// What the intro and title scenes both start with: the Encryption Manager, the camera and the start-up
		// scripts (language, screen mode).
		public static void StartUp()
		{
			EncryptionManager();
			MainCamera();
			GameObject start = Obj("Start Up");
			start.AddComponent<Initialize>();
			start.AddComponent<FullScreenManager>();
		}

		// The menus' MessagePopup with its buttons: OK (close), a scene button, yes/no for the store, the
		// restore-defaults button (key bindings) and the yes button of a passed action (quit).
		public static MessagePopup MessagePopup(Transform parent = null, LoadSceneButton gameButton = null)
		{
			GameObject go = Obj("Message Popup", parent);
			Clips(go, 0.3f, "popupAppear", "popupDisappear");
			MessagePopup mp = go.AddComponent<MessagePopup>();
			mp.background = Sprite<UISlicedSprite>("Background", go.transform);
			mp.messageLabel = Label("Message", go.transform, "");
			GameObject cancel = UIButton("OK Button", go.transform, "OK");
			cancel.AddComponent<ClosePopup>().clickClip = Clip("Click", 0.2f);
			mp.cancelButton = cancel.GetComponent<UIButton>();
			GameObject scene = UIButton("Scene Button", go.transform);
			mp.sceneButtonLabel = Label("Label", scene.transform, "");
			mp.sceneButton = scene.AddComponent<LoadSceneButton>();
			GameObject yes = UIButton("Yes Button", go.transform, "Yes");
			mp.confirmYes = yes.AddComponent<StoreConfirmButton>();
			mp.confirmYes.clickClip = Clip("Purchase", 0.5f);
			GameObject no = UIButton("No Button", go.transform, "No");
			no.AddComponent<ClosePopup>().clickClip = Clip("Click", 0.2f);
			mp.confirmNo = no.GetComponent<UIButton>();
			GameObject bindings = UIButton("Restore Button", go.transform, "Restore");
			bindings.AddComponent<ConfirmRestoreDefaultsButton>();
			mp.bindingsButton = bindings.GetComponent<UIButton>();
			GameObject passed = UIButton("Confirm Button", go.transform, "Yes");
			passed.AddComponent<PerformPassedFunctionButton>();
			mp.confirmPassed = passed.GetComponent<UIButton>();
			mp.gameButton = gameButton;
			return mp;
		}

		// A LoadSceneButton to another menu; Escape goes there too when asked.
		public static LoadSceneButton SceneButton(string name, Transform parent, string scene, bool escape = false)
		{
			LoadSceneButton b = UIButton(name, parent, scene).AddComponent<LoadSceneButton>();
			b.sceneName = scene;
			b.changeScenesWithEscKey = escape;
			return b;
		}

		// The object named "Encryption Manager" that every scene holds.
		public static EncryptionManager EncryptionManager()
		{
			EncryptionManager em = Add<EncryptionManager>("Encryption Manager");
			em.SkipLevels = SkipLevels();
			return em;
		}

		// The camera over a menu's pages, with the scroll bar and the two arrows that move it.
		public static OptionsScrollbar ScrollView(Transform root, Vector3 cameraPosition, string upArrow, string downArrow)
		{
			GameObject view = Obj("View Camera", root);
			view.transform.localPosition = cameraPosition;
			view.AddComponent<UIDraggableCamera>();
			view.AddComponent<SpringPosition>();
			GameObject bar = Obj("Scrollbar", root);
			UIScrollBar scroll = bar.AddComponent<UIScrollBar>();
			scroll.eventReceiver = bar;
			scroll.functionName = "AdjustPositionFromScrollbar";
			OptionsScrollbar scrollbar = bar.AddComponent<OptionsScrollbar>();
			scrollbar.camera = view;
			scrollbar.scrollbarForeground = Sprite("Foreground", bar.transform).gameObject;
			foreach(ScrollBarButton.arrowDirection dir in new[] { ScrollBarButton.arrowDirection.Up, ScrollBarButton.arrowDirection.Down })
			{
				ScrollBarButton arrow = UIButton(dir == ScrollBarButton.arrowDirection.Up ? upArrow : downArrow, root).AddComponent<ScrollBarButton>();
				arrow.moveDirection = dir;
				arrow.scroll = scrollbar;
				arrow.viewCamera = view;
			}
			return scrollbar;
		}
	}
}
