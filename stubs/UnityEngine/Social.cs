// Stand-in for Unity's Social API and UnityEngine.SocialPlatforms: Social forwards to the platform that
// was made active (PlayGamesPlatform.Activate sets it).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}

	public interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Null until set, so every call below throws; Unity starts with a default local platform.
		/// </summary>
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void LoadUsers(string[] userIDs, Action<SocialPlatforms.IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
	}
}
