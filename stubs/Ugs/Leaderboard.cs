// Stands in for the Play Games plugin's leaderboard types (Ugs.Leaderboard, LeaderboardData,
// LeaderboardScore, LeaderboardSpan, LeaderboardCollection, LeaderboardSeed), as Game.LoadScores
// answers them.
using System.Collections.Generic;

namespace Ugs
{
	public enum LeaderboardSpan
	{
		AllTime
	}

	public enum LeaderboardCollection
	{
		Public
	}

	public enum LeaderboardSeed
	{
		PlayerCentered
	}

	public class Leaderboard
	{
		public string Id { get; private set; }
		public LeaderboardData Data { get; private set; }

		internal Leaderboard(string id, LeaderboardData data)
		{
			Id = id;
			Data = data;
		}
	}

	public class LeaderboardData
	{
		public List<LeaderboardScore> Scores { get; private set; }

		internal LeaderboardData(List<LeaderboardScore> scores)
		{
			Scores = scores;
		}
	}

	public class LeaderboardScore
	{
		public string ScoreHolderName { get; private set; }
		public long Score { get; private set; }

		internal LeaderboardScore(string scoreHolderName, long score)
		{
			ScoreHolderName = scoreHolderName;
			Score = score;
		}
	}
}
