// Stands in for the Play Games plugin's Ugs.Game: achievements and submitted scores are kept in memory
// for the current world, LoadScores answers with a board's scores best first (none before a first
// score), and the Show* calls print what they would show. Answers come through the events on the next
// frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ugs
{
	public static class Game
	{
		public static event Action OnLeaderboardsLoaded;
		public static event Action<Leaderboard> OnLeaderboardScoresLoaded;
		public static event Action OnLeaderboardScoresLoadingFailed;

		// Null until LoadLeaderboards has answered.
		public static List<Leaderboard> Leaderboards
		{
			get
			{
				UgsService service = UgsService.Get();
				if (!service.leaderboardsLoaded)
					return null;
				List<Leaderboard> boards = new List<Leaderboard>();
				foreach (string id in service.scores.Keys)
					boards.Add(service.Board(id, int.MaxValue));
				return boards;
			}
		}

		public static void LoadLeaderboards()
		{
			UgsService service = UgsService.Get();
			service.Post(() =>
			{
				service.leaderboardsLoaded = true;
				OnLeaderboardsLoaded?.Invoke();
			});
		}

		public static void LoadScores(string leaderboardId, LeaderboardSpan span, LeaderboardCollection collection, LeaderboardSeed seed, int count)
		{
			UgsService service = UgsService.Get();
			Leaderboard board = service.Board(leaderboardId, count);
			service.Post(() => OnLeaderboardScoresLoaded?.Invoke(board));
		}

		public static void SubmitScore(string leaderboardId, long score)
		{
			UgsService.Get().Scores(leaderboardId).Add(score);
		}

		public static void UnlockAchievement(string achievementId)
		{
			List<string> unlocked = UgsService.Get().unlocked;
			if (!unlocked.Contains(achievementId))
				unlocked.Add(achievementId);
		}

		public static void IncrementAchievement(string achievementId, int numSteps)
		{
			Dictionary<string, int> steps = UgsService.Get().steps;
			int done;
			steps.TryGetValue(achievementId, out done);
			steps[achievementId] = done + numSteps;
		}

		public static void ShowAchievements()
		{
			UgsService service = UgsService.Get();
			List<string> lines = new List<string>();
			foreach (string id in service.unlocked)
				lines.Add(id + " (unlocked)");
			foreach (KeyValuePair<string, int> entry in service.steps)
				lines.Add(entry.Key + " (" + entry.Value + " steps)");
			Debug.Log("Play Games achievements: " + (lines.Count > 0 ? string.Join(", ", lines) : "none"));
		}

		public static void ShowLeaderboard(string leaderboardId)
		{
			List<string> lines = new List<string>();
			foreach (LeaderboardScore score in UgsService.Get().Board(leaderboardId, int.MaxValue).Data.Scores)
				lines.Add(score.ScoreHolderName + " " + score.Score);
			Debug.Log("Play Games leaderboard " + leaderboardId + ": " + (lines.Count > 0 ? string.Join(", ", lines) : "no scores"));
		}
	}
}
