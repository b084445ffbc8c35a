// Part of the Play Games (Ugs) stand-in: the hidden object that keeps the sign-in state, the achievements
// and the submitted scores of the current world, and delivers the service's answers on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ugs
{
	internal class UgsService : MonoBehaviour
	{
		internal const string PlayerName = "Player";

		static UgsService instance;

		internal bool connected;
		internal bool leaderboardsLoaded;
		internal readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		internal readonly List<string> unlocked = new List<string>();
		internal readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		readonly List<Action> pending = new List<Action>();

		internal static UgsService Get()
		{
			// A fresh world drops the old object, and with it the old state.
			if (!instance || !instance.gameObject)
			{
				GameObject go = new GameObject("Ugs");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<UgsService>();
			}
			return instance;
		}

		internal void Post(Action answer)
		{
			pending.Add(answer);
		}

		internal List<long> Scores(string leaderboardId)
		{
			List<long> board;
			if (!scores.TryGetValue(leaderboardId, out board))
			{
				board = new List<long>();
				scores[leaderboardId] = board;
			}
			return board;
		}

		// The board's scores, best first, at most count of them. The one player's best score is the top
		// one, so the window centred on the player starts at the top.
		internal Leaderboard Board(string leaderboardId, int count)
		{
			List<long> board = Scores(leaderboardId);
			board.Sort((a, b) => b.CompareTo(a));
			List<LeaderboardScore> window = new List<LeaderboardScore>();
			for (int i = 0; i < board.Count && i < count; i++)
				window.Add(new LeaderboardScore(PlayerName, board[i]));
			return new Leaderboard(leaderboardId, new LeaderboardData(window));
		}

		void Update()
		{
			Action[] due = pending.ToArray();
			pending.Clear();
			foreach (Action answer in due)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					World.Report(e);
				}
			}
		}
	}
}
