/*
 * Keeps one persistent object that signs the player in to the game services client and tracks
 * login and leaderboard state. It also forwards achievements and scores. On Awake it reads the
 * device's default Java locale, named in US English, to set the Localization language. Start
 * subscribes to client and game events and signs in. A successful connection loads the
 * leaderboards, which leads to a one-row player-centred score load for the player's own name and
 * score. Later 25-row loads fill the board read by GetScoreValues and LeaderboardManager. A score
 * submitted too early is held in storedScore until a later full list arrives.
 */
using UnityEngine;
using Ugs;

public class AndroidAchievements : MonoBehaviour
{
    /// <summary>
    /// Set by the first object to wake; any later copy removes its own component in Awake.
    /// </summary>
    public static AndroidAchievements instance;

    string playerName = string.Empty;
    /// <summary>
    /// Stays -1 until a one-row player-centred load returns the player's entry.
    /// </summary>
    int playerScore = -1;

    bool leaderboardLoadFailed;
    bool loginComplete;
    bool loginFailed;
    /// <summary>
    /// Score waiting to be submitted. 0 means none, since ScoresLoaded only resubmits values above
    /// zero.
    /// </summary>
    int storedScore;
    /// <summary>
    /// While set, the next ScoresLoaded call is read as the answer to the one-row request made in
    /// LeaderboardsLoaded, not as a full list.
    /// </summary>
    bool loadPlayerScores;
    bool showAchievementsFlag;

    string language;
    string locale;

    /// <summary>
    /// Latest full score list. GetScoreValues builds its array from it.
    /// </summary>
    LeaderboardData board;
    string boardId;
    int ourScore;

    public string m_achievementRevered = "YOUR_ACHIEVEMENT_ID_REVERED";
    public string m_achievementBaron = "YOUR_ACHIEVEMENT_ID_BARON";
    public string m_achievementSpendMoney = "YOUR_ACHIEVEMENT_ID_SPEND_MONEY";

    void Awake()
    {
        if (instance)
            Destroy(this);
        else
        {
            instance = this;

            // Kept across scene loads, so the event subscriptions and login flags last for the
            // whole session.
            DontDestroyOnLoad(this.gameObject);
            language = string.Empty;

            AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");

            AndroidJavaObject defaultLocale = localeClass.CallStatic<AndroidJavaObject>("getDefault");
            // Passing the US locale makes the display names come back in English, so the Contains
            // checks below can match names such as "French" in any device language.
            AndroidJavaObject usLocale = localeClass.GetStatic<AndroidJavaObject>("US");

            // getDisplayName gives the language and then the country in parentheses, e.g.
            // "Portuguese (Brazil)", so some checks below include the country. locale holds only
            // the country name, which the billing class reads as a currency hint.
            language = defaultLocale.Call<string>("getDisplayName", usLocale);
            locale = defaultLocale.Call<string>("getDisplayCountry", usLocale);

            // The first match wins. Portuguese and Chinese are split by country, and any name with
            // no match, including other Chinese regions, falls back to English.
            if (language.Contains("French"))
                Localization.instance.currentLanguage = "French";
            else if (language.Contains("Italian"))
                Localization.instance.currentLanguage = "Italian";
            else if (language.Contains("German"))
                Localization.instance.currentLanguage = "German";
            else if (language.Contains("Spanish"))
                Localization.instance.currentLanguage = "Spanish";
            else if (language.Contains("Portuguese (Brazil)"))
                Localization.instance.currentLanguage = "Portuguese_BR";
            else if (language.Contains("Danish"))
                Localization.instance.currentLanguage = "Danish";
            else if (language.Contains("Dutch"))
                Localization.instance.currentLanguage = "Dutch";
            else if (language.Contains("Finnish"))
                Localization.instance.currentLanguage = "Finnish";
            else if (language.Contains("Japanese"))
                Localization.instance.currentLanguage = "Japanese";
            else if (language.Contains("Korean"))
                Localization.instance.currentLanguage = "Korean";
            else if (language.Contains("Norwegian"))
                Localization.instance.currentLanguage = "Norwegian";
            else if (language.Contains("Polish"))
                Localization.instance.currentLanguage = "Polish";
            else if (language.Contains("Portuguese (Portugal"))
                Localization.instance.currentLanguage = "Portuguese";
            else if (language.Contains("Russian"))
                Localization.instance.currentLanguage = "Russian";
            else if (language.Contains("Chinese (China)"))
                Localization.instance.currentLanguage = "Simplified Chinese";
            else if (language.Contains("Swedish"))
                Localization.instance.currentLanguage = "Swedish";
            else if (language.Contains("Chinese (Taiwan)"))
                Localization.instance.currentLanguage = "Traditional Chinese";
            else if (language.Contains("Turkish"))
                Localization.instance.currentLanguage = "Turkish";
            else
                Localization.instance.currentLanguage = "English";
        }

    }

    void Start()
    {
        Client.OnConnected += Connected;
        Client.OnConnectionFailed += ConnectionFailed;
        Game.OnLeaderboardScoresLoaded += ScoresLoaded;
        Game.OnLeaderboardScoresLoadingFailed += ScoresFailed;
        Client.OnDisconnected += LoggedOut;
        Game.OnLeaderboardsLoaded += LeaderboardsLoaded;

        // Sign-in is skipped in the Windows editor and when the client is already connected.
        if (Application.platform != RuntimePlatform.WindowsEditor && !Client.IsConnected)
            Client.SignIn();

    }

    /// <summary>
    /// The event sources are static, so without these removals they would keep calling into a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        Client.OnConnected -= Connected;
        Client.OnConnectionFailed -= ConnectionFailed;
        Game.OnLeaderboardScoresLoaded -= ScoresLoaded;
        Game.OnLeaderboardScoresLoadingFailed -= ScoresFailed;
        Client.OnDisconnected -= LoggedOut;
        Game.OnLeaderboardsLoaded -= LeaderboardsLoaded;
    }

    void Connected()
    {
        loginComplete = true;
        loginFailed = false;
        // Loading leaderboards only after the connection; the chain goes on in LeaderboardsLoaded.
        Game.LoadLeaderboards();
    }

    void ConnectionFailed()
    {
        // Ignored if the client reports itself connected anyway. Otherwise any pending score is
        // dropped and a popup is chosen: no-internet first (closing any open message), else a
        // login-failed message unless the error code is 4.
        if (!Client.IsConnected)
        {
            ConnectionResult result = Client.ConnectionResult;
            loginFailed = true;
            storedScore = 0;
            if (Application.internetReachability == NetworkReachability.NotReachable && MessagePopup.instance)
            {
                MessagePopup.instance.CloseMessage();
                MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
            }
            else if (result.ErrorCode() != 4 && MessagePopup.instance)
                MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("AndroidLoginFailed"), 0.5f);
        }
    }

    void LoggedOut()
    {
        loginComplete = false;
        // Setting loginFailed makes the next SubmitScore call try to sign in again.
        loginFailed = true;
        storedScore = 0;

        MessagePopup.instance.OpenMessage(Localization.instance.Get("AndroidLogOut"), 0.5f);
    }

    public bool IsPluginConnected()
    {
        // True only when all three hold, so it stays false while a sign-in is still in progress.
        if (Client.IsConnected && !loginFailed && loginComplete)
            return true;
        else
            return false;
    }

    public void ShowAchievements()
    {
        Game.ShowAchievements();
    }

    public void RegisterAchievementIfNotComplete(string name, int increment)
    {
        // Calls made while not logged in are dropped, with nothing queued. An increment above 0
        // advances the achievement by that amount, and 0 or less unlocks it.
        if (loginComplete && Client.IsConnected)
        {
            if (increment > 0)
                Game.IncrementAchievement(name, increment);
            else
                Game.UnlockAchievement(name);
        }
    }


    void LeaderboardsLoaded()
    {
        Leaderboard bestBoard = null;

        foreach (Leaderboard board in Game.Leaderboards)
        {
            bestBoard = board;
        }

        // The flag is set before the request so that ScoresLoaded treats the reply as the player's
        // own row. A count of 1 with PlayerCentered asks for that single row.
        loadPlayerScores = true;
        Game.LoadScores("YOUR_LEADERBOARD_ID", LeaderboardSpan.AllTime, LeaderboardCollection.Public, LeaderboardSeed.PlayerCentered, 1);
    }

    public void ShowLeaderboard()
    {
        Game.ShowLeaderboard("YOUR_LEADERBOARD_ID");
    }

    void ScoresLoaded(Leaderboard loadedBoard)
    {
        // Two modes: the player-row mode keyed by loadPlayerScores, and the full-list mode that
        // stores the board, passes it to LeaderboardManager and flushes storedScore.
        leaderboardLoadFailed = false;

        if (loadPlayerScores)
        {
            // In player-row mode, a reply with more than one row is ignored and the flag stays
            // set, so that list is not stored either.
            if (loadedBoard.Data.Scores.Count > 1)
                return;

            // With zero rows, name and score keep their earlier values (empty and -1 at first),
            // but the flag is still cleared.
            if (loadedBoard.Data.Scores.Count == 1)
            {
                LeaderboardScore score = loadedBoard.Data.Scores[0];
                playerName = score.ScoreHolderName;
                playerScore = System.Convert.ToInt32(score.Score);
            }

            loadPlayerScores = false;
        }
        else
        {
            boardId = loadedBoard.Id;
            board = loadedBoard.Data;

            if (LeaderboardManager.instance)
                LeaderboardManager.instance.SetScoreList(loadedBoard.Data);

            // storedScore is zeroed after the call, so the next list to arrive does not submit the
            // same score again.
            if (storedScore > 0)
            {
                SubmitScore(storedScore);
                storedScore = 0;
            }
        }
    }

    void ScoresFailed()
    {
        // leaderboardLoadFailed lets SubmitScore start a fresh load. The pending score and the
        // player-row flag are cleared.
        leaderboardLoadFailed = true;
        storedScore = 0;
        loadPlayerScores = false;
    }

    /// <summary>
    /// Three paths. Before login the score is held, and sign-in is retried only after a failure.
    /// Before any leaderboards exist, the score is held and a reload starts only if the last load
    /// failed. Otherwise the score is sent and a 25-row list is requested, which comes back through
    /// ScoresLoaded. A held score is sent only when a later full list reaches ScoresLoaded.
    /// </summary>
    public void SubmitScore(int score)
    {
        if (!loginComplete)
        {
            storedScore = score;

            if (loginFailed)
                Client.SignIn();
        }
        else if (Game.Leaderboards == null)
        {
            storedScore = score;
            if (leaderboardLoadFailed)
                Game.LoadScores("YOUR_LEADERBOARD_ID", LeaderboardSpan.AllTime, LeaderboardCollection.Public, LeaderboardSeed.PlayerCentered, 25);
        }
        else
        {
            Game.SubmitScore("YOUR_LEADERBOARD_ID", score);
            Game.LoadScores("YOUR_LEADERBOARD_ID", LeaderboardSpan.AllTime, LeaderboardCollection.Public, LeaderboardSeed.PlayerCentered, 25);

        }
    }

    public string GetPlayerName()
    {
        return playerName;
    }

    public int GetPlayerScore()
    {
        return playerScore;
    }

    public ScoreData[] GetScoreValues()
    {
        // Returns null when no board has loaded or it has no rows.
        if (board != null && board.Scores.Count > 0)
        {
            ScoreData[] data = new ScoreData[board.Scores.Count];

            for (int i = 0; i < board.Scores.Count; i++)
            {
                LeaderboardScore score = board.Scores[i];

                // Rows whose holder name equals the player's name are left null, so callers must
                // skip null entries. Example: 25 rows with the player at index 3 give an array of
                // 25 with data[3] null.
                if (score.ScoreHolderName != playerName)
                {
                    data[i] = new ScoreData();
                    data[i].userName = score.ScoreHolderName;
                    data[i].scoreValue = System.Convert.ToInt32(score.Score);
                }
                else
                {
                    data[i] = null;
                }
            }



            return data;
        }
        else
        {
            return null;
        }
    }

    public string GetLanguage()
    {
        return language;
    }

    public string GetLocale()
    {
        // Country display name from Awake, e.g. "Brazil"; GetCurrency reads it.
        return locale;
    }

}
