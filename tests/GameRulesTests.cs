// The rules the game jobs rest on: waves and formations, the enemy grid and lanes, damage, combo and score,
// the house's hit points and the save data.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameTests;

namespace Tests
{
	public class GameRulesTests : TestWorld
	{
		[Fact]
		public void WavesFillWithFormationsAndABossLevelEndsAfterItsWaves()
		{
			NewGameManager gm = StartGame(boost: 1);
			Assert.Equal(4, gm.GetCurrentLevel());
			Level boss = gm.levels[4];
			Assert.True(boss.bossLevel > 0);
			boss.CreateWaves();
			for(int i = 0; i < boss.numberOfWaves + 2; i++) boss.GenerateWave(i);
			Assert.Equal(boss.numberOfWaves, boss.NumWaves());
			for(int i = 0; i < boss.NumWaves(); i++)
			{
				NewWave wave = boss.GetWave(i);
				Assert.InRange(wave.totalDifficulty, boss.minFormationDifficulty, boss.maxDifficultyOfWave);
				for(int f = 0; f < wave.NumFormations(); f++) Assert.InRange(wave.GetFormation(f).difficultyValue, 1, 21);
			}
			for(int i = 0; i < 150 && gm.GetCurrentLevel() == 4; i++) Play(gm, 1f);
			Assert.Equal(5, gm.GetCurrentLevel());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void EnemiesStayOnTheSevenLanesAndSplittersMoveBothHalves()
		{
			NewGameManager gm = StartGame();
			EnemyStatus grunt = EnemyManager.instance.GetNextAvaialableGrunt().GetComponent<EnemyStatus>();
			grunt.SetCurrentRow(3);
			grunt.SetLane(7);
			Assert.Equal(6, grunt.GetLane());
			Assert.Equal(grunt.gameObject, gm.GetEnemyAtLocation(6, 3));
			gm.RemoveEnemyFromList(grunt.GetListIndex());
			Assert.Null(gm.GetEnemyAtLocation(6, 3));

			EnemyStatus other = EnemyManager.instance.GetNextAvaialableGrunt().GetComponent<EnemyStatus>();
			other.SetCurrentRow(3);
			other.SetLane(0);
			other.BumpEnemyBack(Vector3.right);
			Assert.Equal(0, other.GetLane());
			Assert.Equal(2, other.GetCurrentRow());

			// A dodger next to the edge jumps two lanes only where two lanes are left, and stays on the grid: until it
			// enters row 1, each frame starts from seed 1, whose first rolls say "right" (0), which it must refuse.
			EnemyStatus dodger = gm.GetComponentInChildren<EnemySpawner>().SpawnArray[5].instantiateEnemy("Dodger", 1, 5);
			for(int i = 0; i < 600 && dodger.hitPoints > 0; i++)
			{
				if(dodger.GetCurrentRow() == 0) Random.InitState(1);
				World.Step();
				Assert.InRange(dodger.GetLane(), 0, 6);
				Assert.True(Enumerable.Range(0, 56).Any(c => gm.GetEnemyAtLocation(c / 8, c % 8) == dodger.gameObject));
			}

			GameObject splitter = EnemyManager.instance.GetNextAvaialableSplitter();
			int slot = gm.AddSplitterToList(2, 3, splitter);
			gm.UpdateSplitterListPosition(slot, splitter, 2, 5, Vector3.zero, 3, true, true);
			Assert.Equal(splitter, gm.GetEnemyAtLocation(2, 5));
			Assert.Equal(splitter, gm.GetEnemyAtLocation(3, 5));
			Assert.Null(gm.GetEnemyAtLocation(2, 3));
			Assert.Null(gm.GetEnemyAtLocation(3, 3));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void ArmouredEnemiesTakeHitsShedArmourAndScoreByLevelAndCombo()
		{
			NewGameManager gm = StartGame();
			EnemySpawner spawner = gm.GetComponentInChildren<EnemySpawner>();
			EnemyStatus grunt = spawner.SpawnArray[5].instantiateEnemy("Grunt", 2, 5);
			Assert.Equal(4, grunt.hitPoints);
			EnemyArmourPiece helmet = grunt.GetComponentsInChildren<EnemyArmourPiece>().Single();
			Assert.True(helmet.gameObject.activeSelf);
			WaitFor(() => grunt.GetSpawned(), 2f);
			for(int i = 0; i < 5; i++) ScoreManager.instance.incrementHits();
			Assert.Equal(2, ScoreManager.instance.getCurrentMuliplier());
			Assert.Equal("X2", Text("Combo Label"));
			grunt.TakeDamage(2);
			Assert.Equal(2, grunt.hitPoints);
			Assert.Null(helmet.transform.parent);
			grunt.TakeDamage(2);
			WaitFor(() => !grunt.gameObject.activeSelf, 2f);
			Assert.Equal(20 * 2, ScoreManager.instance.GetCurrentScore());
			Assert.Null(gm.GetEnemyAtLocation(5, 0));
			ScoreManager.instance.ResetComboLevels();
			Assert.Equal(1, ScoreManager.instance.getCurrentMuliplier());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void TheHouseGetsThePorchLevelsHitPointsUpToTheTopLevel()
		{
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.DEFENSES, 2);
			Assert.Equal(14, StartGame().houseHP);
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.DEFENSES, 5);
			NewGameManager gm = StartGame();
			Assert.Equal(20, gm.houseHP);
			World.Wait(4f);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void EndingTheRunClearsTheWholeSave()
		{
			NewGameManager gm = StartGame();
			World.Wait(3f);
			gm.SaveGameState();
			Assert.True(PlayerPrefs.HasKey("SavedGamePlayerLane"));
			gm.ClearSaveData();
			Assert.False(PlayerPrefs.HasKey("SavedGame") || PlayerPrefs.HasKey("SavedGamePlayerLane") || PlayerPrefs.HasKey("SavedGameCurrentLevel"));
		}
	}
}
