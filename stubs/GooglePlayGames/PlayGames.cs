// Stand-in for the Google Play Games plug-in: sign-in signs the machine's user in and succeeds; the
// platform keeps each user's best score per leaderboard and hands them back, best first. No Google
// service is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart { TopScores }
	public enum LeaderboardCollection { Public }
	public enum LeaderboardTimeSpan { AllTime }

	public class LeaderboardScoreData
	{
		public IScore[] Scores;
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class User : ILocalUser
		{
			public string userName { get { return Environment.UserName; } }
			public string id { get { return "player-" + Environment.UserName; } }
			public Texture2D image { get { return null; } }
			public bool authenticated { get; set; }
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public string formattedValue { get { return value.ToString(); } }
		}

		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled;
		readonly User user = new User();
		readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
		public ILocalUser localUser { get { return user; } }

		internal static void Reset() { instance = null; }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			user.authenticated = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				callback(false);
				return;
			}
			if (!boards.ContainsKey(board))
				boards[board] = new Dictionary<string, long>();
			long best;
			if (!boards[board].TryGetValue(user.id, out best) || score > best)
				boards[board][user.id] = score;
			callback(true);
		}

		/// <summary>
		/// start, collection and timeSpan are ignored here, unlike the real platform, which sends
		/// them to the service; rowCount alone limits the list.
		/// </summary>
		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			Dictionary<string, long> scores;
			boards.TryGetValue(board, out scores);
			IEnumerable<KeyValuePair<string, long>> kept = scores ?? new Dictionary<string, long>();
			callback(new LeaderboardScoreData { Scores = kept.OrderByDescending(s => s.Value).Take(rowCount).Select(s => (IScore)new Score { userID = s.Key, value = s.Value }).ToArray() });
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			// Other players' ids yield no profile here; the real platform looks them up through
			// Google's service.
			callback(userIDs.Where(id => id == user.id).Select(id => (IUserProfile)user).ToArray());
		}
	}
}
