// The rules the game jobs rest on: waves and formations, the enemy grid and lanes, damage, combo and score,
// the house's hit points and the save data.
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.GameTests;

namespace Tests
{
	/// <summary>
	/// Checks the rules the game runs on by starting a run with StartGame and then calling the game
	/// objects directly: wave and formation generation, the seven-lane, eight-row enemy grid,
	/// damage with armour, combo scoring, the house's hit points and the save kept in PlayerPrefs.
	/// Time moves only through Play, World.Step, World.Wait and WaitFor, so each check sees the
	/// state those steps leave. Most tests end by asserting World.Errors is empty, which fails them
	/// on any error logged while they ran.
	/// </summary>
	public class GameRulesTests : TestWorld
	{
		[Fact]
		public void WavesFillWithFormationsAndABossLevelEndsAfterItsWaves()
		{
			// With boost: 1 the run starts on level 4, which the next lines require to be a boss
			// level.
			NewGameManager gm = StartGame(boost: 1);
			Assert.Equal(4, gm.GetCurrentLevel());
			Level boss = gm.levels[4];
			Assert.True(boss.bossLevel > 0);
			boss.CreateWaves();
			// Two calls past numberOfWaves must add no waves, so NumWaves still equals
			// numberOfWaves.
			for(int i = 0; i < boss.numberOfWaves + 2; i++) boss.GenerateWave(i);
			Assert.Equal(boss.numberOfWaves, boss.NumWaves());
			for(int i = 0; i < boss.NumWaves(); i++)
			{
				NewWave wave = boss.GetWave(i);
				Assert.InRange(wave.totalDifficulty, boss.minFormationDifficulty, boss.maxDifficultyOfWave);
				for(int f = 0; f < wave.NumFormations(); f++) Assert.InRange(wave.GetFormation(f).difficultyValue, 1, 21);
			}
			// Up to 150 one-second plays must be enough for the boss level to end and the run to
			// reach level 5.
			for(int i = 0; i < 150 && gm.GetCurrentLevel() == 4; i++) Play(gm, 1f);
			Assert.Equal(5, gm.GetCurrentLevel());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void EachWaveKeepsTheDifficultiesOfItsOwnFormations()
		{
			NewGameManager gm = StartGame();
			// Every level's waves as StartLevel makes them; a formation picked again in a later wave keeps its own value.
			foreach(Level level in gm.levels)
			{
				level.CreateWaves();
				for(int i = 0; i < level.numberOfWaves; i++) level.GenerateWave(i);
				for(int i = 0; i < level.numberOfWaves; i++)
				{
					NewWave wave = level.GetWave(i);
					// The wave's total must equal the sum of its own formations' values, e.g.
					// formations of 3 and 5 give 8.
					Assert.Equal(wave.totalDifficulty, Enumerable.Range(0, wave.NumFormations()).Sum(f => wave.GetFormation(f).difficultyValue));
				}
			}
		}

		[Fact]
		public void AWaveAboveEveryFormationsMaximumSplitsAndDropsWhatNoneCanTake()
		{
			NewGameManager gm = StartGame();
			// Formations that each take 3 only, and waves worth 7: two formations, and the 1 left over dropped.
			foreach(Formation f in gm.formations) f.minDifficultyValue = f.maxDifficultyValue = 3;
			Level level = gm.levels[1];
			level.minDifficultyOfWave = level.maxDifficultyOfWave = 7;
			level.CreateWaves();
			// Generation runs on a task with a ten-second limit, so a loop that never ends fails
			// the test instead of hanging it.
			Assert.True(System.Threading.Tasks.Task.Run(() => level.GenerateWave(0)).Wait(10000), "the wave never finished");
			Assert.Equal(2, level.GetWave(0).NumFormations());
			Assert.Equal(6, level.GetWave(0).totalDifficulty);
		}

		[Fact]
		public void ADodgerDueWhileEveryPooledDodgerIsOutWaitsForOne()
		{
			NewGameManager gm = StartGame();
			// Waves of dodgers, while every dodger of the pool is out.
			Repeat(gm, 3);
			// Taking Host.GameEnemies.Dodgers dodgers leaves the pool empty before the wave asks
			// for one.
			for(int i = 0; i < Host.GameEnemies.Dodgers; i++) EnemyManager.instance.GetNextAvaialableDodger();
			WaitFor(() => gm.GetCurrentState() == NewGameManager.gameState.inWave, 15f);
			World.Wait(2f);
			// After two seconds nothing is on the field and nothing was logged: the spawn waits
			// instead of failing.
			Assert.Equal(0, gm.GetNumEnemiesOnField());
			Assert.Empty(World.Errors);
			// Freeing dodger 0 lets the waiting spawn go ahead, so exactly one enemy reaches the
			// field.
			EnemyManager.instance.SetDodgersAvaialable(0, true);
			WaitFor(() => Enemies().Any(e => e is Dodger), 1f);
			Assert.Equal(1, gm.GetNumEnemiesOnField());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void EnemiesStayOnTheSevenLanesAndSplittersMoveBothHalves()
		{
			NewGameManager gm = StartGame();
			EnemyStatus grunt = EnemyManager.instance.GetNextAvaialableGrunt().GetComponent<EnemyStatus>();
			grunt.SetCurrentRow(3);
			// Lane 7 lies past the edge: the lane is held at 6, and grid cell (lane 6, row 3)
			// points at the grunt until its list entry is removed.
			grunt.SetLane(7);
			Assert.Equal(6, grunt.GetLane());
			Assert.Equal(grunt.gameObject, gm.GetEnemyAtLocation(6, 3));
			gm.RemoveEnemyFromList(grunt.GetListIndex());
			Assert.Null(gm.GetEnemyAtLocation(6, 3));

			EnemyStatus other = EnemyManager.instance.GetNextAvaialableGrunt().GetComponent<EnemyStatus>();
			other.SetCurrentRow(3);
			other.SetLane(0);
			// Bumped back at lane 0, the grunt keeps its lane and moves from row 3 to row 2.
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
				// Each c from 0 to 55 names lane c / 8 and row c % 8, e.g. c = 43 is lane 5, row
				// 3, so the dodger must hold some cell of the grid after every frame.
				Assert.True(Enumerable.Range(0, 56).Any(c => gm.GetEnemyAtLocation(c / 8, c % 8) == dodger.gameObject));
			}

			GameObject splitter = EnemyManager.instance.GetNextAvaialableSplitter();
			int slot = gm.AddSplitterToList(2, 3, splitter);
			// A splitter takes lanes 2 and 3; moving it from row 3 to row 5 must fill both new
			// cells and empty both old ones.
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
			// A grunt made with these arguments starts with 4 hit points and a single armour
			// piece.
			EnemyStatus grunt = spawner.SpawnArray[5].instantiateEnemy("Grunt", 2, 5);
			Assert.Equal(4, grunt.hitPoints);
			EnemyArmourPiece helmet = grunt.GetComponentsInChildren<EnemyArmourPiece>().Single();
			Assert.True(helmet.gameObject.activeSelf);
			WaitFor(() => grunt.GetSpawned(), 2f);
			for(int i = 0; i < 5; i++) ScoreManager.instance.incrementHits();
			// Five hits raise the multiplier to 2, which the combo label shows as X2.
			Assert.Equal(2, ScoreManager.instance.getCurrentMuliplier());
			Assert.Equal("X2", Text("Combo Label"));
			grunt.TakeDamage(2);
			Assert.Equal(2, grunt.hitPoints);
			// The first 2 damage leaves 2 hit points and detaches the helmet from the grunt.
			Assert.Null(helmet.transform.parent);
			grunt.TakeDamage(2);
			WaitFor(() => !grunt.gameObject.activeSelf, 2f);
			// The grunt's 20 points times the multiplier of 2 give a score of 40.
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
			// A DEFENSES value of 2 gives the house 14 hit points; 5 gives 20.
			Assert.Equal(14, StartGame().houseHP);
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.DEFENSES, 5);
			NewGameManager gm = StartGame();
			Assert.Equal(20, gm.houseHP);
			World.Wait(4f);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void SavingSkipsAnEnemyPushedPastTheLastRow()
		{
			NewGameManager gm = StartGame();
			WaitFor(() => gm.GetCurrentState() == NewGameManager.gameState.inWave, 15f);
			// Three grunts come into row 6 of lane 3 one after another: each pushes the ones ahead on, the first past row 7.
			for(int i = 0; i < 3; i++)
			{
				EnemyStatus grunt = EnemyManager.instance.GetNextAvaialableGrunt().GetComponent<EnemyStatus>();
				grunt.SetCurrentRow(6);
				grunt.SetLane(3);
			}
			// The field count is set by hand to match the three grunts placed outside a spawn.
			gm.SetNumEnemiesOnField(3);
			gm.SaveGameState();
			// Only two enemies are saved: the first grunt, pushed past row 7, is skipped, and the
			// others sit in rows 7 and 6.
			Assert.Equal(2, PlayerPrefs.GetInt("SavedGameNumberOfEnemies"));
			Assert.Equal(new[] { 7, 6 }, new[] { PlayerPrefs.GetInt("SavedGameEnemy0Row"), PlayerPrefs.GetInt("SavedGameEnemy1Row") });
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
			// Clearing must remove the save flag along with the lane and level keys.
			Assert.False(PlayerPrefs.HasKey("SavedGame") || PlayerPrefs.HasKey("SavedGamePlayerLane") || PlayerPrefs.HasKey("SavedGameCurrentLevel"));
		}
	}
}
