// Part of the Play Games (Ugs) stand-in: the hidden object that keeps the sign-in state, the achievements
// and the submitted scores of the current world. It is made and delivers the service's answers on the next
// frame as the Prime31 stand-ins' managers do.
using System.Collections.Generic;

namespace Ugs
{
	internal class UgsService : Prime31.AbstractManager
	{
		internal const string PlayerName = "Player";

		internal bool connected;
		internal bool leaderboardsLoaded;
		internal readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		internal readonly List<string> unlocked = new List<string>();
		internal readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		internal static UgsService Get()
		{
			return Get<UgsService>();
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
	}
}
