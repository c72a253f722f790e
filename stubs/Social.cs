// Stand-in for the Unity engine's social API, two namespaces in one file: UnityEngine.SocialPlatforms (the interfaces and a plain in-memory platform) and UnityEngine.Social. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope
    {
        Global,
        FriendsOnly
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
        ILeaderboard CreateLeaderboard();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
        DateTime date { get; }
    }

    /// <summary>
    /// The plain in-memory platform: the local user signs in whenever asked, and each board keeps
    /// each player's best reported score.
    /// </summary>
    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

        // The board ShowLeaderboardUI shows; with none set, it shows every board.
        internal string defaultLeaderboard;

        public ILocalUser localUser => user;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            if (!boards.TryGetValue(board, out List<Score> list))
            {
                list = new List<Score>();
                boards[board] = list;
            }
            // One best score per player: a report replaces it only when it is higher.
            Score best = list.Find(s => s.userID == user.id);
            if (best == null || best.value < score)
            {
                list.Remove(best);
                list.Add(new Score(user.id, score, DateTime.Now));
            }
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI()
        {
            IEnumerable<string> shown = defaultLeaderboard != null ? new[] { defaultLeaderboard } : boards.Keys.ToArray();
            foreach (string board in shown)
            {
                string text = "Leaderboard " + board + ":";
                foreach (IScore s in ScoresOf(board))
                {
                    text += " " + s.userID + " " + s.formattedValue + ";";
                }
                Debug.Log(text);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: none");
        }

        public ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard(this);
        }

        IScore[] ScoresOf(string board)
        {
            if (board == null || !boards.TryGetValue(board, out List<Score> list))
            {
                return new IScore[0];
            }
            return list.OrderByDescending(s => s.value).ToArray<IScore>();
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id => "local";
            public string userName => "Local player";

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        class Leaderboard : ILeaderboard
        {
            readonly Local platform;

            public Leaderboard(Local platform)
            {
                this.platform = platform;
            }

            public string id { get; set; }
            public UserScope userScope { get; set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            public void LoadScores(Action<bool> callback)
            {
                scores = platform.ScoresOf(id);
                callback?.Invoke(true);
            }
        }

        class Score : IScore
        {
            public Score(string userID, long value, DateTime date)
            {
                this.userID = userID;
                this.value = value;
                this.date = date;
            }

            public string userID { get; }
            public long value { get; }
            public string formattedValue => value.ToString();
            public DateTime date { get; }
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            // Defaults to the in-memory platform on every device here, while Unity picks Game
            // Center on iOS.
            get => active ??= new Local();
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return Active.CreateLeaderboard();
        }
    }
}
