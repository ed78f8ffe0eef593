using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGSManager
{
    private static bool b_initialize = false;
    
    public static bool CheckInitialize()
    {
        return b_initialize;
    }

    public static void InitializeGPGS()
    {
        b_initialize = true;
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }

    public static bool CheckLogin()
    {
        return Social.localUser.authenticated;
    }

    public static void LoginGPGS()
    {
        if (!CheckLogin())
        {
            Social.localUser.Authenticate((bool success) => { if (success) { } });
        }
    }

    public static void ShowAchievement()
    {
#if UNITY_IOS
        Social.ShowAchievementsUI();
#else
        if (!CheckLogin())
        {
            Social.localUser.Authenticate((bool success) => { if (success) { Social.ShowAchievementsUI(); } });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
#endif
    }

    public static void UnlockAchievementGameDownload()
    {
        Social.ReportProgress("ACHIEVEMENT_ID_GAME_START", 100, null);
    }

    public static void UnlockAchievementStageClear(int stageNum)
    {
#if UNITY_IOS
        if(Application.isEditor)
        {
            UnlockAchievementStageClear_ios(stageNum);
        }
#else
        UnlockAchievementStageClear_android(stageNum);
#endif
    }

    static void UnlockAchievementStageClear_android(int stageNum)
    {
        switch (stageNum)
        {
            case 1:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_01", 100, null);
                break;

            case 2:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_02", 100, null);
                break;

            case 3:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_03", 100, null);
                break;

            case 4:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_04", 100, null);
                break;

            case 5:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_05", 100, null);
                break;

            case 6:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_06", 100, null);
                break;

            case 7:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_07", 100, null);
                break;

            case 8:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_08", 100, null);
                break;

            case 9:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_09", 100, null);
                break;

            case 10:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10", 100, null);
                break;

            case 11:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_11", 100, null);
                break;

            case 12:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_12", 100, null);
                break;

            case 13:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_13", 100, null);
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10_UNDER", 100, null);
                break;
        }
    }

    static void UnlockAchievementStageClear_ios(int stageNum)
    {
        switch (stageNum)
        {
            case 1:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_01", 100, null);
                break;

            case 2:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_02", 100, null);
                break;

            case 3:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_03", 100, null);
                break;

            case 4:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_04", 100, null);
                break;

            case 5:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_05", 100, null);
                break;

            case 6:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_06", 100, null);
                break;

            case 7:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_07", 100, null);
                break;

            case 8:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_08", 100, null);
                break;

            case 9:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_09", 100, null);
                break;

            case 10:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10", 100, null);
                break;

            case 11:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_11", 100, null);
                break;

            case 12:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_12", 100, null);
                break;

            case 13:
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_13", 100, null);
                Social.ReportProgress("ACHIEVEMENT_ID_STAGE_10_UNDER", 100, null);
                break;
        }
    }

    public static void UnlockAchievementWatchVideo()
    {
#if UNITY_IOS
        if(Application.isEditor)
        {
            UnlockAchievementWatchVideo_ios();
        }
#else
        UnlockAchievementWatchVideo_android();
#endif
    }

    static void UnlockAchievementWatchVideo_android()
    {
        int count = AddCount("WatchVideoCount");
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_1", 100.0f, null);
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_10", count * 100.0 / 10, null);
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_30", count * 100.0 / 30, null);
    }

    static void UnlockAchievementWatchVideo_ios()
    {
        int count = AddCount("WatchVideoCount");
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_1", 100.0f, null);
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_10", count * 100.0 / 10, null);
        Social.ReportProgress("ACHIEVEMENT_ID_WATCH_VIDEO_30", count * 100.0 / 30, null);
    }

    public static void UnlockAchievementUseGameItem()
    {
#if UNITY_IOS
        if(Application.isEditor)
        {
            UnlockAchievementUseGameItem_ios();
        }
#else
        UnlockAchievementUseGameItem_android();
#endif
    }

    static void UnlockAchievementUseGameItem_android()
    {
        int count = AddCount("UseGameItemCount");
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_1", 100.0f, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_10", count * 100.0 / 10, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_20", count * 100.0 / 20, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_100", count * 100.0 / 100, null);
    }

    static void UnlockAchievementUseGameItem_ios()
    {
        int count = AddCount("UseGameItemCount");
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_1", 100.0f, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_10", count * 100.0 / 10, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_20", count * 100.0 / 20, null);
        Social.ReportProgress("ACHIEVEMENT_ID_USE_ITEM_100", count * 100.0 / 100, null);
    }

    // A multi-count achievement reports the percentage of its goal reached so far, so each call
    // counts one more, kept across runs.
    static int AddCount(string key)
    {
        int count = PlayerPrefs.GetInt(key, 0) + 1;
        PlayerPrefs.SetInt(key, count);
        return count;
    }
}
