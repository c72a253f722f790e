using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Keeps the last awakened instance in Ins so other scripts can reach it through GPS.Ins.
/// </summary>
public class GPS : MonoBehaviour
{
    public static GPS Ins;

    public List<ProfileUser> LsUserScores;

    // whether to automatically authenticate on startup:
    private static bool sAutoAuthenticate = true;

    // whether we are currently trying to authenticate:
    bool mAuthenticating = false;

    // the highest score we've managed to post successfully to each leaderboard (to avoid
    // posting the same score over and over):
    Dictionary<string, int> mHighestPostedScore = new Dictionary<string, int>();

    public List<Text> IdUsers = new List<Text>();
    public List<Text> Scores = new List<Text>();
    void Awake()
    {
        Ins = this;
    }
    void Start()
    {
        if (sAutoAuthenticate)
        {
            print("chay vao day Login");
            Authenticate();

            // we only want to auto-authenticate ONCE (at startup), and not auto-authenticate
            // again if the user explicitly signs out (since in that
            // case he must be able to continue to play the GamePlay w/o being
            // bothered by Login screens). Therefore, we set the static
            // field to false here, so that next time this object
            // is recreated, we won't auto-authenticate again.
            sAutoAuthenticate = false;
        }
    }

    /// <summary>
    /// Initializes the Play Games platform API and starts the authentication
    /// process with the Play Games service.
    /// </summary>
    public void Authenticate()
    {
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames().Build();
        // Activate must run before the cast below, because it is what makes Social.Active a
        // PlayGamesPlatform.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("LEADERBOARD_ID_PLACEHOLDER");
        // Set before the sign-in call and cleared in the callback on success or failure, so calls
        // made while sign-in is pending are ignored.
        mAuthenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            mAuthenticating = false;
            if (success)
            {
                Debug.Log("Login successful!");
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    /// <summary>
    /// Returns whether or not the user is authenticated.
    /// </summary>
    public bool Authenticated
    {
        get {
            return Social.Active.localUser.authenticated;
        }
    }

    // Shows the leaderboard UI if the user is signed in
    public void ShowLeaderboardUI()
    {
        if (Authenticated) Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Shows the achievements if the user is signed in.
    /// </summary>
    public void ShowAchievementsUI()
    {
        if (Authenticated) Social.ShowAchievementsUI();
    }
    /// <summary>
    /// Post a score to the leaderboard if signed in and higher than the last score posted to it.
    /// </summary>
    /// <param name="score">The score to post.</param>
    public void PostToLeaderboard(int score,string id)
    {
        // mHighestPostedScore keeps one value for each leaderboard id. It starts empty each time
        // this object is created.
        int highest;
        mHighestPostedScore.TryGetValue(id, out highest);
        if (Authenticated && score > highest)
        {
            Social.ReportScore(score, id, (bool success) =>
            {
                // Recorded only once the report succeeds, so a failed one is sent again later.
                if (success) mHighestPostedScore[id] = score;
            });
        }
        else
        {
            Debug.LogWarning("Not reporting score, auth = "+
                Authenticated + " " + score + " <= " + highest);
        }
    }
    public void LoadListScore(string id)
    {     
            ILeaderboard lb = Social.CreateLeaderboard();
            lb.id = id;
            lb.userScope = UserScope.Global;
            // The callback argument is a success flag. The entries themselves are read from
            // lb.scores.
            lb.LoadScores(scores =>
            {
               
                if (lb.scores.Length > 0)
                {
                    Debug.Log("Got " + lb.scores.Length + " scores");
                    
                                       
                    string myScore = "Leaderboards:\n";

                    // IdUsers and Scores need at least as many entries as there are scores
                    // returned. Row i shows entry i's user id; myScore collects the whole list for
                    // the log.
                    for (int i = 0; i < lb.scores.Length; i++)
                    {
                            myScore += "\t" + lb.scores[i].userID + " " +
                                lb.scores[i].formattedValue + " " + lb.scores[i].date + "\n";
                            IdUsers[i].text = lb.scores[i].userID;
                            Scores[i].text = lb.scores[i].value.ToString();
                    }

                    Debug.Log(myScore);
                }
                else
                {
                    Debug.Log("No scores loaded!");
                    // With no scores, only the first Scores entry is written.
                    Scores[0].text = "No scores loaded!";
                }

            });
       

    }
}
[Serializable]
public class ProfileUser
{
    public string ID;
    public string Name;
    public string Score;
}
