/*
 * Connects the game to Google Play Games for leaderboards and achievements. Start stores the
 * instance in a static field and activates the Play Games platform. A request first saves its
 * values in fields, then submits at once if the player is signed in, or starts sign-in with
 * SignInCallback, which uses showType to finish the right submission. The fields must be set
 * before Authenticate, because the callback reads them later.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialAndroid:MonoBehaviour
{
    public static SocialAndroid socialAndroid; 

    public int cjmaxLevel = 0;
    /// <summary>
    /// SignInCallback reads this to decide which pending request to finish after sign-in.
    /// </summary>
    public int showType = 0; // 0:LeaderboardsRequested  1:AchievementsRequested

    /// <summary>
    /// Pending score and leaderboard selector, kept until SubmitScore runs.
    /// </summary>
    public int tmpscore=0;
    public int tmptype = 0;

	// Use this for initialization
	void Start () {
        socialAndroid = this;
        SetPlayGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetPlayGame()
    {
            // 开始设置google play game services
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        // 记录调试信息
        PlayGamesPlatform.DebugLogEnabled = true;
            // 根据之前的设置，进行初始化操作
            PlayGamesPlatform.InitializeInstance(config);
            // 启动PlayGamesPlatform
            PlayGamesPlatform.Activate();
    }

    public void SignInCallback(bool success)
    {
        // A failed sign-in drops the pending request; nothing is submitted or shown.
        if (success)
        {
            if (showType == 0)
            {
                SubmitScore();
            }
            else
            {
                SubmitAchievements();
            }
        }
    }

    public void SignIn()
    {
        Debug.Log("clicked:SignIn");
        // Uses the same callback as the request methods, so a manual sign-in also submits whatever
        // request showType and the pending fields describe.
        PlayGamesPlatform.Instance.Authenticate(SignInCallback);
    }


    /// <summary>
    /// The leaderboard UI opens after the report whether it succeeded or not.
    /// </summary>
    public void DoPostScore(int score, string gpgid)
    {
            // 把玩家得的分数提交到与之对应的leaderboard
            Social.ReportScore(score, gpgid, (bool success) =>
            {
                // 显示leaderboard
                DoLeaderboardUI();
            });
    }

    // 打开leaderboard，显示所有leaderboard
    public void DoLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    // 更新成就的状态
    public void DoAchievementUnlock(string gpgid, float score)
    {
        // The callback is empty, so report results are not checked.
        Social.ReportProgress(gpgid, score, (bool success) =>
            {
        });
    }

    // 打开achievement
    public void DoAchievementUI()
    {
            Social.ShowAchievementsUI();
    }


    public void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        showType = 0;

        tmpscore = maxlevel;
        tmptype = type;
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallback);
        }
        else
        {
            SubmitScore();
        }
    }

    private void SubmitScore()
    {
        // tmptype 1 to 4 picks one of four leaderboards; any other value submits nothing and opens
        // no UI.
        switch (tmptype)
        {
            case 1:
                {
                    DoPostScore(tmpscore, "LEADERBOARD_ID_1");
                    break;
                }
            case 2:
                {
                    DoPostScore(tmpscore, "LEADERBOARD_ID_2");
                    break;
                }
            case 3:
                {
                    DoPostScore(tmpscore, "LEADERBOARD_ID_3");
                    break;
                }
            case 4:
                {
                    DoPostScore(tmpscore, "LEADERBOARD_ID_4");
                    break;
                }
            default:
                break;
        }
    }

    public void ShowAchievementsRequested(int maxLevel)
    {
        showType = 1;
        cjmaxLevel = maxLevel;
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallback);
        }
        else
        {
            SubmitAchievements();
        }
    }

    public void SubmitAchievements()
    {
        // The thresholds add up: a max level of 25 reports the first three achievements (above 5,
        // 10 and 20), each with 25 as its progress value.
        if (cjmaxLevel > 5)
        {
            DoAchievementUnlock("ACHIEVEMENT_ID_1", cjmaxLevel);
        }
        if (cjmaxLevel > 10)
        {
            DoAchievementUnlock("ACHIEVEMENT_ID_2", cjmaxLevel);
        }
        if (cjmaxLevel > 20)
        {
            DoAchievementUnlock("ACHIEVEMENT_ID_3", cjmaxLevel);
        }
        if (cjmaxLevel > 30)
        {
            DoAchievementUnlock("ACHIEVEMENT_ID_4", cjmaxLevel);
        }
        if (cjmaxLevel > 50)
        {
            DoAchievementUnlock("ACHIEVEMENT_ID_5", cjmaxLevel);
        }

        // The achievements UI opens even when no threshold was passed.
        DoAchievementUI();
    }
}
