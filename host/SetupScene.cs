// Scene "Setup": the objects its scripts look up, with the project's real components.
// The older game loop starts here: SetupMenu (OnGUI loadout) -> LevelManager loads "Level1", "Level2", ... -> Results.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class SetupScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
			OldLoopPrefabs.Ensure();
			// The camera the OnGUI screen draws on; the kept Music Manager follows it.
			Common.MainCamera();

			// The loop's kept managers come into being once, the first time Setup is entered, and live
			// until a run ends (ResultsMenu and the pause menu destroy them).
			if(!GameObject.Find("_LevelManager"))
			{
				LevelManager lm = Common.Add<LevelManager>("_LevelManager");
				lm.numberOfLevels = 4; // the build holds four level scenes, "Level1" to "Level4"
			}
			if(ProgressTracker.instance == null)
			{
				ProgressTracker pt = Common.Add<ProgressTracker>("_ProgressTracker");
				pt.defaultWeapon = OldLoopPrefabs.Get("Guns/Musket");
				pt.weapons = new List<string> { pt.defaultWeapon.name };
			}

			SetupMenu menu = Common.Add<SetupMenu>("SetupMenu");
			menu.EmptySlot = new Texture2D { name = "EmptySlot" };
			menu.Weapons = new pane { x = 40, y = 20, PaneLabel = "Guns", List = new List<GameObject>() };
			menu.Actives = new pane { x = 40, y = 140, PaneLabel = "Rage", List = new List<GameObject>() };
			menu.Traps = new pane { x = 40, y = 260, PaneLabel = "Traps", List = new List<GameObject>() };
			menu.Passive = new pane { x = 340, y = 20, PaneLabel = "Passive", List = new List<GameObject>() };
		}
	}

	// The prefabs of the older loop (guns, rage and trap abilities, bullets, effects, coins, pick-ups). A prefab is an
	// asset, not a scene object: they sit under one inactive, kept holder, made once per world, and the ones the
	// scripts load by path are registered with Resources.
	public static class OldLoopPrefabs
	{
		static GameObject holder;
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static GameObject Get(string path) { Ensure(); return prefabs[path]; }

		public static void Ensure()
		{
			if(holder) return;
			prefabs.Clear();
			holder = new GameObject("Prefabs");
			holder.SetActive(false);
			Object.DontDestroyOnLoad(holder);

			GameObject fire = Blank("Fire");
			GameObject bullet = Prefab("Bullet", "bullet");
			bullet.AddComponent<Bullet>();
			Trigger(bullet, 0.2f);

			MakeGun("Musket", bullet, 0, 1f);
			Gun shotgun = MakeGun("Shotgun", bullet, 1, 2f);
			shotgun.numBullets = 5;
			shotgun.spread = 15f;

			Infuriate infuriate = Prefab("InfuriateEffect").AddComponent<Infuriate>();
			infuriate.fireEffect = fire;
			infuriate.burningAffect = new BurningAffect { fireEffect = fire };
			Ability rage = Prefab("Infuriate", "Rage").AddComponent<Ability>();
			rage.ItemIndex = 0;
			rage.AbilityPrefab = infuriate.gameObject;
			rage.icon = new Texture2D { name = "Infuriate" };
			rage.ReloadType = Ability.reloadType.Rage;

			GameObject tower = Prefab("Tower");
			tower.AddComponent<InstaDeathTower>();
			Trigger(tower, 0.4f);
			Ability trap = Prefab("InstaDeathTower", "Trap").AddComponent<Ability>();
			trap.ItemIndex = 1;
			trap.AbilityPrefab = tower;
			trap.icon = new Texture2D { name = "InstaDeathTower" };
			trap.ReloadType = Ability.reloadType.Cooldown;

			Blank("HitEffect");
			Blank("KillEffect");
			CoinManager coin = Prefab("Coin").AddComponent<CoinManager>();
			coin.coinValue = 1;

			bulletTime slow = Prefab("BulletTimeEffect").AddComponent<bulletTime>();
			ClickableItem pickup = Prefab("Bullet Time", "DropItem").AddComponent<ClickableItem>();
			pickup.EffectToInstantiate = slow.gameObject;
			pickup.ClickEffect = Blank("ClickEffect");
			Trigger(pickup.gameObject, 0.4f);
			Rigidbody body = pickup.gameObject.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;

			foreach(string path in new[] { "Guns/Musket", "Guns/Shotgun", "Rage/Infuriate", "Traps/InstaDeathTower" })
			{
				prefabs[path] = prefabs[path.Substring(path.IndexOf('/') + 1)];
				Resources.Register(path, prefabs[path]);
			}
		}

		static GameObject Prefab(string name, string tag = null)
		{
			GameObject go = Common.Obj(name, holder.transform, tag);
			prefabs[name] = go;
			return go;
		}

		static Gun MakeGun(string name, GameObject bullet, int index, float reloadTime)
		{
			Gun gun = Prefab(name, "Gun").AddComponent<Gun>();
			gun.transform.position = new Vector3(0, 0.5f, 0.3f);
			gun.bulletPrefab = bullet;
			gun.icon = new Texture2D { name = name };
			gun.ItemIndex = index;
			gun.reloadTime = reloadTime;
			Sounds(gun.gameObject);
			return gun;
		}

		// Missing art: a blank placeholder.
		static GameObject Blank(string name) { return Prefab(name); }

		static void Trigger(GameObject go, float size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(size, size, size);
		}

		static void Sounds(GameObject go)
		{
			SoundController sc = go.AddComponent<SoundController>();
			sc.Fire = Common.Clip("Fire");
			sc.Reload = Common.Clip("Reload");
		}
	}
}
