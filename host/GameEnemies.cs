// Scene "Game": the EnemyManager pools of grunts, dodgers, behemoths (with their reach objects) and splitters,
// each enemy with its model (Animation with the clips it plays, EnemyAnimator, mesh), collider and level data.
using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds 34 pooled enemies under one EnemyManager: 20 grunts, 6 dodgers, 4 behemoths and 4
	/// splitters. Each list is filled in index order, so an enemy's index field equals its slot in
	/// its list.
	/// </summary>
	public static class GameEnemies
	{
		public const int Grunts = 20, Dodgers = 6, Behemoths = 4, Splitters = 4;

		public static EnemyManager Pools()
		{
			EnemyManager manager = Common.Add<EnemyManager>("EnemyManager");
			// The pools sit under an object 1000 up: a restored save puts enemies back by local position.
			manager.transform.position = new Vector3(0f, 1000f, 0f);
			// The three orb templates are made once, and every enemy's spoils share this same
			// array.
			GameObject[] orbs = { Orb("Lightning Orb"), Orb("Diamond Orb"), Orb("Sphere Orb") };

			manager.gruntList = new GameObject[Grunts];
			for(int i = 0; i < Grunts; i++)
				manager.gruntList[i] = Enemy<EnemyStatus>("Grunt", "GRUNT", "WALK", i, manager.transform, orbs, new[] { 2, 4, 6, 8 }, 0.3f, 1,
					"SIT", "SPLITLEFT", "SPLITRIGHT").gameObject;

			manager.dodgerList = new GameObject[Dodgers];
			for(int i = 0; i < Dodgers; i++)
			{
				// Dodgers get two materials and a cool-down per level, with four entries to match
				// the four-entry per-level arrays that Enemy sets.
				Dodger d = Enemy<Dodger>("Dodger", "DODGER", "WALK", i, manager.transform, orbs, new[] { 2, 4, 6, 8 }, 0.3f, 2, "DODGELEFT", "DODGERIGHT");
				d.coolDownPerLevel = new[] { 3f, 2.5f, 2f, 1.5f };
				d.dodgeClip = Common.Clip("dodge", 0.3f);
				manager.dodgerList[i] = d.gameObject;
			}

			manager.behemothList = new GameObject[Behemoths];
			for(int i = 0; i < Behemoths; i++)
			{
				Behemoth b = Enemy<Behemoth>("Behemoth", "Behemoth", "BEH_WALK", i, manager.transform, orbs, new[] { 6, 10, 14, 18 }, 0.2f, 1,
					"BLOCKLEFT", "BLOCKRIGHT");
				// The reach boxes sit half a unit to the left and right of the behemoth, which is
				// the spacing of GameScene.Lanes. Reach creates them disabled.
				b.leftCollider = Reach("Reach Left", b.transform, -0.5f);
				b.rightCollider = Reach("Reach Right", b.transform, 0.5f);
				manager.behemothList[i] = b.gameObject;
			}

			manager.splitterList = new GameObject[Splitters];
			for(int i = 0; i < Splitters; i++)
			{
				Splitter s = Enemy<Splitter>("Splitter", "SPLITTER", "MOVE", i, manager.transform, orbs, new[] { 4, 8, 12, 16 }, 0.25f, 4);
				// Widens the splitter's trigger from the 0.3 width that Enemy gives every enemy to
				// 0.8.
				s.GetComponent<BoxCollider>().size = new Vector3(0.8f, 4f, 0.45f);
				s.enemiesInTank = new GameObject[2];
				// The two riders are bare models without EnemyStatus. Passing the splitter to
				// Model appends their glow materials to the splitter's list, so a splitter ends
				// with 4 + 3 + 2 = 9 glow materials against a grunt's 1 + 3 = 4. The local
				// position is set after parenting, so the ±0.25 offsets are relative to the
				// splitter.
				for(int g = 0; g < 2; g++)
				{
					GameObject grunt = Model("GRUNT", s.transform, s, 1, "SIT");
					grunt.transform.localPosition = new Vector3(g == 0 ? -0.25f : 0.25f, 0.3f, 0f);
					s.enemiesInTank[g] = grunt;
				}
				manager.splitterList[i] = s.gameObject;
			}
			return manager;
		}

		/// <summary>
		/// An orb template kept under GameScene's inactive holder, with its OrbStatus configured
		/// there.
		/// </summary>
		static GameObject Orb(string name)
		{
			GameObject orb = GameScene.Prefab(name);
			OrbStatus status = orb.AddComponent<OrbStatus>();
			status.speed = 0.2f;
			status.collectClip = Common.Clip("orb", 0.3f);
			return orb;
		}

		// The model: the child that carries the animations (named as EnemyAnimator expects) and the mesh.
		// Materials, each with its "<name>_Glow" beam-in material in the enemy's glowMaterials.
		static Material Mat(string name, EnemyStatus e)
		{
			// Concat builds a new array on every call, so glow materials pile up in creation
			// order: model materials, then the three damage stages, then any rider models. The
			// array must not be null, which is why Enemy sets an empty one first.
			e.glowMaterials = e.glowMaterials.Concat(new[] { GameScene.Mat(name + "_Glow") }).ToArray();
			return GameScene.Mat(name);
		}

		/// <summary>
		/// Common.Clips reuses the model's single Animation, so every call adds to the same
		/// component. A splitter passes no extra clips, so the last call adds nothing for it.
		/// Material i is named "&lt;model&gt; i", for example "GRUNT 0".
		/// </summary>
		static GameObject Model(string name, Transform parent, EnemyStatus e, int materials, params string[] extraClips)
		{
			GameObject model = Common.Obj(name, parent);
			Common.Clips(model, 0.78f, "SPAWN");
			Common.Clips(model, 1f, "WALK", "MOVE", "BEH_WALK", "CHEER");
			Common.Clips(model, 0.3f, "HIT");
			Common.Clips(model, 0.5f, "DEATH", "DEATH2");
			Common.Clips(model, 0.6f, extraClips);
			model.AddComponent<EnemyAnimator>();
			SkinnedMeshRenderer mesh = model.AddComponent<SkinnedMeshRenderer>();
			Material[] mats = new Material[materials];
			for(int i = 0; i < materials; i++) mats[i] = Mat(name + " " + i, e);
			mesh.sharedMaterials = mats;
			return model;
		}

		static T Enemy<T>(string name, string model, string walk, int index, Transform parent, GameObject[] orbs, int[] hp, float speed,
			int materials, params string[] extraClips) where T : EnemyStatus
		{
			GameObject go = Common.Obj(name, parent, "Enemy");
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.3f, 4f, 0.45f);
			// The kinematic Rigidbody lets the trigger box report contacts while physics leaves
			// its position alone.
			go.AddComponent<Rigidbody>().isKinematic = true;
			T e = go.AddComponent<T>();
			// This must come before Model, because Model's Mat calls append to this array.
			e.glowMaterials = new Material[0];
			GameObject body = Model(model, go.transform, e, materials, extraClips);
			e.walkAnimName = walk;
			e.index = index;
			e.speed = speed;
			e.hitPointsPerLevel = hp;
			// The enemy starts with its first level's hit points: 2 for a grunt, 6 for a behemoth.
			e.hitPoints = hp[0];
			e.pointsWorthPerLevel = new[] { 10, 20, 30, 40 };
			e.attackStrengthPerLevel = new[] { 1, 2, 3, 4 };
			e.minSpoilsPerLevel = new[] { 1, 2, 4, 6 };
			e.maxSpoilsPerLevel = new[] { 3, 5, 8, 12 };
			e.spoils = new Spoils { spoilsPrefab = orbs, min = 1, max = 3, chanceToDrop = 100.0 };
			e.attackEffect = new GameObject[1];
			e.deathClip = new[] { Common.Clip(name + " death", 0.5f) };
			e.deathClipVolume = new[] { 1f };
			e.armorDamageClips = new[] { Common.Clip(name + " armour hit", 0.3f) };
			e.armorDamageClipsVolume = new[] { 1f };
			e.noArmorDamageClip = Common.Clip(name + " hit", 0.3f);
			e.armorDetachClip = Common.Clip(name + " armour off", 0.3f);
			e.attackingClip = Common.Clip(name + " attack", 0.5f);
			e.spawnOrbsClip = Common.Clip("orbs", 0.3f);
			// Three damage stages; the first carries an armour piece that a level 2+ enemy wears and sheds.
			e.damagedMaterials = new ColourChange[3];
			for(int i = 0; i < 3; i++)
				e.damagedMaterials[i] = new ColourChange { material = Mat(model + " damaged " + i, e), armourPieces = new EnemyArmourPiece[0] };
			// The helmet hangs under the model, with a kinematic body and a disabled collider.
			GameObject armour = Common.Obj("Helmet", body.transform);
			armour.AddComponent<Rigidbody>().isKinematic = true;
			armour.AddComponent<BoxCollider>().enabled = false;
			e.damagedMaterials[0].armourPieces = new[] { armour.AddComponent<EnemyArmourPiece>() };
			return e;
		}

		static Collider Reach(string name, Transform behemoth, float x)
		{
			// Tagged "Behemoth Reach", apart from the "Enemy" tag on the body.
			GameObject go = Common.Obj(name, behemoth, "Behemoth Reach");
			go.transform.localPosition = new Vector3(x, 0f, 0f);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.3f, 4f, 0.45f);
			box.enabled = false;
			go.AddComponent<BehemothReachCollider>();
			return box;
		}
	}
}
