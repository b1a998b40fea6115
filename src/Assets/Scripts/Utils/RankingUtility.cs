/*
 * Wraps Google Play Games through Unity's Social API. Auth builds a default configuration,
 * initializes and activates PlayGamesPlatform so Social calls route to it, then starts sign-in;
 * its callback sets GameArchive.I.m_IsLogin, the flag the reporting and UI methods check. Scores
 * are read from LocalDataMgr.I.m_RankingData and sent per leaderboard, and achievement progress is
 * sent as a percentage. Both look up IDs in the Android tables by casting the LEADERBOARD or
 * ACHIEVEMENT enum to an index. When the user is signed out, the UI methods show a login prompt
 * through CommonDialog and call Auth again.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// ランキング用のAPI
/// </summary>
public class RankingUtility
{

    static string[] IOS_LEADERBOARD_ID =
    {
        "NewSurvivalScore",
        "NewSurvivalPlanets",
        "NewVoyageScore",
        "TowardsTerraTime",
        "TowardsTerraFarTime"
    };

    /// <summary>
    /// Indexed by (int)LEADERBOARD in ReportScoreFromType, so entry order must follow that enum.
    /// </summary>
    static string[] ANDROID_LEADERBOARD_ID =
    {
        "YOUR_LEADERBOARD_ID_0",
        "YOUR_LEADERBOARD_ID_1",
        "YOUR_LEADERBOARD_ID_2",
        "YOUR_LEADERBOARD_ID_3",
        "YOUR_LEADERBOARD_ID_4"
    };

    static string[] IOS_ACHIEVEMENT_KEY =
    {
        "SurvivePlanet15",
        "SurvivePlanet20",
        "SurvivePlanet25",
        "SurviveScore500000",
        "SurviveScore1000000",
        "SurviveScore2000000",
        "VoyageScore300000",
        "VoyageScore500000",
        "Rescue100Human",
        "Hunt25BigWarship",
        "ModifyWeapon100time"
    };

    /// <summary>
    /// Indexed by (int)ACHIEVEMENT in ReportProgress, under the same ordering rule.
    /// </summary>
    static string[] ANDROID_ACHIEVEMENT_KEY =
    {
        "YOUR_ACHIEVEMENT_ID_0",
        "YOUR_ACHIEVEMENT_ID_1",
        "YOUR_ACHIEVEMENT_ID_2",
        "YOUR_ACHIEVEMENT_ID_3",
        "YOUR_ACHIEVEMENT_ID_4",
        "YOUR_ACHIEVEMENT_ID_5",
        "YOUR_ACHIEVEMENT_ID_6",
        "YOUR_ACHIEVEMENT_ID_7",
        "YOUR_ACHIEVEMENT_ID_8",
        "YOUR_ACHIEVEMENT_ID_9",
        "YOUR_ACHIEVEMENT_ID_10"
    };

    /// <summary>
    /// GooglePlayGamesサービスに認証する
    /// </summary>
    static public void Auth()
    {
        // Declare a client configuration object.
        PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder()
                .Build();

        //インスタンス作成
        PlayGamesPlatform.InitializeInstance( config );
        //Socialのプラットフォームとして有効化
        PlayGamesPlatform.Activate();
        // Authenticate and register a ProcessAuthentication callback
        // This call needs to be made before we can proceed to other calls.
        Social.localUser.Authenticate( ProcessAuthentication );
    }

    /// <summary>
    /// Googleで認証
    /// </summary>
    static private void ProcessAuthentication( bool success )
    {
        // On success this sets the shared login flag that gates reporting and the UI methods; on
        // failure the flag is left as it was.
        if ( success )
        {
            GameArchive.I.m_IsLogin = true;
            Debug.Log( "Authenticated, checking achievements" );
        }
        else
        {
            Debug.Log( "Failed to authenticate" );
        }
    }
    
    /// <summary>
    /// 記録とかしたかったらログインしてください
    /// </summary>
    static public void MessagePlzLogin()
    {
        //ログインデータがない
        if ( GameArchive.I.RegionIsJapan() )
        {
            // Shown through CommonDialog for 3 seconds, in Japanese when GameArchive reports a
            // Japanese region.
            CommonDialog.I.AddText( "GooglePlay Game Serviceへログインしてください",3.0f );
        }
        else
        {
            CommonDialog.I.AddText( "Please login to GooglePlay Game Service.",3.0f );
        }
    }

    /// <summary>
    /// ランキング画面を表示
    /// </summary>
    static public void ShowLeaderboardUI()
    {
        // When signed out, the leaderboard is not opened even after Auth succeeds; the caller must
        // call this method again.
        if ( GameArchive.I.m_IsLogin )
        {
            //ログインができていたらランキングビュー
            Social.ShowLeaderboardUI();
        }
        else
        {
            //記録とかしたかったらログインしてください
            MessagePlzLogin();
            // Auth completes through its callback, so m_IsLogin is not yet set when this call
            // returns.
            Auth();
        }
    }

    /// <summary>
    /// 各種スコアを報告
    /// </summary>
    static public void ReportScore()
    {
        //ログインされてなかったら無効
        if ( GameArchive.I.m_IsLogin == false )
        {
            return;
        }

        // Sends all five leaderboards in turn; each call repeats the login check.
        ReportScoreFromType( LEADERBOARD.SurviveScore );
        ReportScoreFromType( LEADERBOARD.SurvivePlanet );
        ReportScoreFromType( LEADERBOARD.VoyageScore );
        ReportScoreFromType( LEADERBOARD.TowardsTerraTime );
        ReportScoreFromType( LEADERBOARD.TowardsTerraFarTime );
    }

    /// <summary>
    /// 個別スコアを報告
    /// </summary>
    static public void ReportScoreFromType( LEADERBOARD _scoreType )
    {
        //ログインされてなかったら無効
        if( GameArchive.I.m_IsLogin == false )
        {
            return;
        }

        //使用IDを決める
        string id = string.Empty;
        // Casting the enum indexes the Android table; a value past the table's end throws.
        id = ANDROID_LEADERBOARD_ID[(int)_scoreType];

        //スコア値を決める
        long scorePoint = 0;
        switch(_scoreType)
        {
            //競争の実績
            case LEADERBOARD.SurviveScore:
                scorePoint = LocalDataMgr.I.m_RankingData.NewHighscore;
                break;

            //競争の実績
            case LEADERBOARD.SurvivePlanet:
                scorePoint = LocalDataMgr.I.m_RankingData.NewSurvivePlanet;
                break;

            //航海時間の実績
            case LEADERBOARD.VoyageScore:
                scorePoint = LocalDataMgr.I.m_RankingData.NewHighYoyageScore;
                break;

            //近い帰還距離の実績
            case LEADERBOARD.TowardsTerraTime:
                // The cast applies before the multiply by 100, so a fractional part, if the field
                // has one, is dropped first: 12.7 becomes 1200.
                scorePoint = (long)LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime * 100;
                break;

            //遠い帰還距離の実績
            case LEADERBOARD.TowardsTerraFarTime:
                scorePoint = (long)LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime * 100;
                break;
        }

        // An empty ID entry skips the report; the callback only logs the result.
        if ( id != string.Empty )
        {
            //スコア報告
            Social.ReportScore( scorePoint, id, ( bool success ) =>
            {
                //成功したかのデバック
                Debug.Log( success ? "スコア報告は成功しました" : "スコア報告は失敗しました" );
            } );
        }
    }

    /// <summary>
    /// 実績画面を開く
    /// </summary>
    static public void ShowAchievementsUI()
    {
        if( GameArchive.I.m_IsLogin == false )
        {
            MessagePlzLogin();
            Auth();
            return;
        }

        //ログインされていたら画面表示
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// 実績の進捗を報告
    /// </summary>
    /// <param name="percent"></param>0.0~1.0
    static public void ReportProgress( ACHIEVEMENT achievementType, float percent, Action<bool> callBack = null )
    {
        // Zero or negative progress is never sent.
        if( percent <= 0.0f )
        {
            return;
        }

        //ログインされてなかったら無効
        if ( GameArchive.I.m_IsLogin == false )
        {
            return;
        }

        //プラットフォームによって使用するIDを切り替える
        string targetkey = string.Empty;
        // Same enum-to-index lookup as ReportScoreFromType, on the achievement table.
        targetkey = ANDROID_ACHIEVEMENT_KEY[( int )achievementType];

        if ( targetkey == string.Empty )
        {
            return;
        }

        //パーセント計算
        percent *= 100.0f;

        // Example: 0.35 becomes 35, and 1.2 becomes 120 and is clamped to 100.
        if ( percent > 100.0f ) percent = 100.0f;

        //進捗を送る
        var ach = Social.CreateAchievement();
        ach.id = targetkey;
        ach.percentCompleted = percent;

        if ( callBack == null )
        {
            // The default callback logs success, or the failure text with the achievement name
            // appended.
            callBack = ( bool success ) =>
            {
                Debug.Log( success ? "進捗送信成功" : "進捗送信失敗" + achievementType.ToString() );
            };
        }

        ach.ReportProgress( callBack );
    }
}
