// Scene "Game": the levels and formations NewGameManager reads. Waves pick formations 1..22 at random (the last
// one is never picked, and number 23 is skipped: it is the shotgun tutorial's, formations[22]); the raygun
// tutorial plays formations[13]. Every formation takes any difficulty from its minimum to 21, so no wave asks for more.
// Twenty levels, as the scripts count on (banners, achievements, the boost to level 10), each harder than the last.
using UnityEngine;

namespace Host
{
	public static class GameLevels
	{
		public static Level[] Levels()
		{
			return new Level[]
			{
				Level(2, 2, 3, 1, "LEVEL 1"),
				Level(2, 3, 5, 1, "LEVEL 2"),
				Level(3, 4, 7, 2, "LEVEL 3"),
				Level(3, 6, 9, 3, "LEVEL 4"),
				Boss(Level(2, 8, 12, 4, "LEVEL 5")),
				Level(3, 10, 16, 5, "LEVEL 6"),
				Level(3, 11, 16, 5, "LEVEL 7"),
				Level(4, 12, 17, 6, "LEVEL 8"),
				Level(4, 13, 18, 6, "LEVEL 9"),
				Boss(Level(3, 14, 18, 7, "LEVEL 10")),
				Level(4, 14, 19, 7, "LEVEL 11"),
				Level(4, 15, 19, 8, "LEVEL 12"),
				Level(5, 15, 20, 8, "LEVEL 13"),
				Level(5, 16, 20, 9, "LEVEL 14"),
				Boss(Level(4, 17, 20, 9, "LEVEL 15")),
				Level(5, 17, 21, 10, "LEVEL 16"),
				Level(5, 18, 21, 10, "LEVEL 17"),
				Level(6, 18, 21, 11, "LEVEL 18"),
				Level(6, 19, 21, 12, "LEVEL 19"),
				Boss(Level(5, 20, 21, 12, "LEVEL 20")),
			};
		}

		static Level Level(int waves, int min, int max, int minFormation, string text)
		{
			return new Level { numberOfWaves = waves, minDifficultyOfWave = min, maxDifficultyOfWave = max, minFormationDifficulty = minFormation,
				beginningSlamText = text, bossSlamText = "", timeBetweenWaves = 2f };
		}

		static Level Boss(Level level)
		{
			level.bossLevel = 1;
			level.bossSlamText = "BOSS";
			return level;
		}

		static WaveMember M(string type, int min, int max, float offset, int level = 1, bool randomLevel = false)
		{
			return new WaveMember { enemyType = type, minLocation = min, maxLocation = max, spawnTimeOffset = offset, level = level, randomLevel = randomLevel };
		}

		static Formation F(string name, int min, int offsetRange, params WaveMember[] members)
		{
			return new Formation { formationName = name, minDifficultyValue = min, maxDifficultyValue = 21, difficultyValue = min, positionOffsetRange = offsetRange, enemyList = members };
		}

		public static Formation[] Formations()
		{
			Formation[] f = new Formation[23];
			Formation[] kinds =
			{
				F("Grunts", 1, 0, M("Grunt", 0, 6, 0.5f), M("Grunt", 0, 6, 1f), M("Grunt", 0, 6, 1f)),
				F("Grunt Pair", 1, 2, M("Grunt", 1, 2, 0.5f, 1, true), M("Grunt", 2, 4, 0f, 1, true)),
				F("Dodgers", 3, 0, M("Dodger", 2, 4, 0.5f, 1, true), M("Grunt", 0, 6, 1f)),
				F("Behemoth Guard", 6, 0, M("Behemoth", 3, 3, 0.5f, 1, true), M("Grunt", 2, 2, 2f), M("Grunt", 4, 4, 0f)),
				F("Splitter", 6, 0, M("Splitter", 1, 4, 0.5f, 1, true), M("Grunt", 0, 6, 1.5f)),
				F("Random", 1, 0, M("Random", 0, 6, 0.5f), M("Random", 0, 6, 1f), M("Random", 0, 6, 1f)),
			};
			for(int i = 0; i < f.Length; i++)
			{
				Formation k = kinds[i % kinds.Length];
				f[i] = F(k.formationName + " " + (i + 1), k.minDifficultyValue, k.positionOffsetRange, k.enemyList);
			}
			// The raygun tutorial: a column of grunts in the middle lane, which one charged shot clears.
			f[13] = F("Raygun Practice", 1, 0, M("Grunt", 3, 3, 0.5f), M("Grunt", 3, 3, 1f), M("Grunt", 3, 3, 1f));
			// The shotgun tutorial: three grunts side by side.
			f[22] = F("Shotgun Practice", 1, 0, M("Grunt", 2, 2, 0.5f), M("Grunt", 3, 3, 0f), M("Grunt", 4, 4, 0f));
			return f;
		}
	}
}
