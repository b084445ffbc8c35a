// Scenes "Level1", "Level2", ...: the objects their scripts look up, with the project's real components.
// The older loop's levels: GameManager runs its waves over the house; the player shoots the enemies placed on the lanes.
// The levels differ only in their reward (a prefab path, or none).
using UnityEngine;

namespace Host
{
	public static class LevelScene
	{
		public static void Build(string reward)
		{
			Common.EncryptionManager();
			OldLoopPrefabs.Ensure();
			// bulletTime puts its image effect on the main camera; the kept Music Manager follows it.
			Common.Add<Camera>("Main Camera", null, "MainCamera");

			// Kept across loads once made; ResultsMenu reads it.
			if(!GameObject.Find("_StatTracker"))
			{
				StatTracker stats = Common.Add<StatTracker>("_StatTracker");
				stats.Guns = new[] { new ItemTracker { name = "Musket" }, new ItemTracker { name = "Shotgun" } };
				stats.Abilities = new[] { new ItemTracker { name = "Infuriate" }, new ItemTracker { name = "InstaDeathTower" } };
			}

			// Score and combo: one combo level, so the combo meter is never needed.
			ScoreManager score = Common.Add<ScoreManager>("ScoreManager");
			score.scoreLabel = Common.Label("Score", score.transform, "0");
			score.comboLevels = new[] { new ComboLevel { LevelName = "X1", multiplier = 1 } };

			// The coins' pool manager, where a spent coin reports back (coin index 0, bronze).
			OffscreenCoinManager coins = Common.Add<OffscreenCoinManager>("OffscreenCoinManager");
			coins.bronzeList = new[] { OldLoopPrefabs.Get("Coin") };

			Common.Add<EnemySpawner>("Spawner");

			GameObject slam = Common.Obj("slamText");
			slam.AddComponent<TextMesh>();
			slam.AddComponent<MeshRenderer>().enabled = false;
			Animation slamAnimation = Common.Clips(slam, 1f, "slam");
			slamAnimation.clip = slamAnimation.GetClip("slam");
			slam.AddComponent<slamText>().text = "";

			// The GameManager with the house under it (it finds the house's Status among its children).
			GameManager gm = Common.Add<GameManager>("_GameManager");
			gm.PopupSkin = new GUISkin();
			gm.RewardItem = reward == null ? null : OldLoopPrefabs.Get(reward);
			gm.wave = new Wave[3];
			for(int i = 0; i < gm.wave.Length; i++)
				gm.wave[i] = new Wave { waveBehavior = new WaveBehavior { playSlamText = true, SlamText = "Wave " + (i + 1) }, spawnLocationRange = new SpawnLocationRange() };
			GameObject house = Common.Obj("House", gm.transform, "House");
			house.transform.position = new Vector3(0, 0.5f, -1f);
			BoxCollider houseBox = house.AddComponent<BoxCollider>();
			houseBox.isTrigger = true;
			houseBox.size = new Vector3(4.5f, 1f, 0.5f);
			Status houseStatus = house.AddComponent<Status>();
			houseStatus.HitPoints = 10;
			houseStatus.HitEffect = OldLoopPrefabs.Get("HitEffect");
			houseStatus.KillEffect = OldLoopPrefabs.Get("KillEffect");
			Common.Obj("HP", house.transform).AddComponent<TextMesh>();
			house.transform.Find("HP").gameObject.AddComponent<DisplayHP>();

			GameObject player = Common.Obj("Player");
			player.transform.position = new Vector3(0, 0.5f, 0);
			player.AddComponent<PlayerWeapons>();
			player.AddComponent<PlayerAbilities>();
			player.AddComponent<PlayerMovement>();

			// The level's enemies, one a lane, walking down to the house.
			Enemy("Grunt 1", 0.25f, 5f);
			Enemy("Grunt 2", 0.75f, 6f);
			Enemy("Grunt 3", -0.25f, 7f);
		}

		static void Enemy(string name, float x, float z)
		{
			GameObject go = Common.Obj(name, null, "Enemy");
			go.transform.position = new Vector3(x, 0.5f, z);
			go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			Rigidbody body = go.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			Status status = go.AddComponent<Status>();
			status.HitEffect = OldLoopPrefabs.Get("HitEffect");
			status.KillEffect = OldLoopPrefabs.Get("KillEffect");
			SoundController sounds = go.AddComponent<SoundController>();
			sounds.deathClip = Common.Clip("Death");
			EnemyBehaviour behaviour = go.AddComponent<EnemyBehaviour>();
			behaviour.spoils = new OldSpoils { spoilsPrefab = OldLoopPrefabs.Get("Coin") };
			behaviour.dropItems = new[] { new DropItem { DropItemPrefab = OldLoopPrefabs.Get("Bullet Time"), ChanceToDrop = 100 } };
		}
	}
}
