// Stand-in for Google Play Games: signs a local player in and keeps achievements and best scores in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance;
		Dictionary<string, double> achievements = new Dictionary<string, double>();
		Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void Activate()
		{
			Instance = Instance ?? new PlayGamesPlatform();
			Social.Active = Instance;
		}

		public ILocalUser localUser => this;

		/// <summary>
		/// Sign-in here always succeeds at once and only prints a line, where the real Play Games
		/// platform can report a failed sign-in.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			achievements[id] = progress;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board) || score > scores[board])
				scores[board] = score;
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			foreach (KeyValuePair<string, double> a in achievements)
				Console.WriteLine("Achievement " + a.Key + ": " + a.Value + "%");
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine(scores.ContainsKey(board) ? "Best score on " + board + ": " + scores[board] : "No score on " + board);
		}
	}
}
