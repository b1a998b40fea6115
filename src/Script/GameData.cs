/*
 * Serializable containers for persisted progress. GameData holds cash (3000 at first), counters,
 * and the gift timer and flag that GameArchive.ResetGameTimer updates. RankingData holds old and
 * new score fields.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///　ゲームの進行データ
/// </summary>
[System.Serializable]
public class GameData
{
    public int m_Cash = 3000;
    public int m_Exp = 0;

    public int m_SumUpgradeCost = 0;

    public int m_CurrentPaletteNo = 0;
    public int m_ShipUnlockLv = 1;

    public List<int> m_SelectedMusicList = new List<int>();

    public int m_RescueNum = 0;
    public int m_UpgradeNum = 0;
    public int m_KillBossNum = 0;
    public int m_GiftTimer = 0;
    public bool m_HaveGift = false;
    public int m_CountGift = 0;

    public int[] m_CurrentRentalShipNo;

    public int m_RentalShipRemain;

}

[System.Serializable]
public class RankingData
{
    //順位
    public int Highscore = 0;
    //ハイスコア航海距離
    public float HighscoreYoyage = 0;
    //テラー戦スコア
    public int HighYoyageScore = 0;
    //宇宙戦
    public int SurvivePlanet = 0;

    //最高記録更新
    public int NewHighscore = 0;
    public int NewHighYoyageScore = 0;
    public int NewSurvivePlanet = 0;
    public float NewTerraHighScoreTime = 999.0f;
    public float NewTerraLongHighScoreTime = 999.0f;

    public void ConvertNewScore()
    {
        // Each old score is carried into its new field only when it is positive, using integer
        // division; for example, a Highscore of 10 gives 3 and a SurvivePlanet of 5 gives 2. The
        // old fields are then zeroed, so a second call leaves the new values unchanged.
        if (Highscore > 0)
        {
            NewHighscore = Highscore / 3;
        }
        if (HighYoyageScore > 0)
        {
            NewHighYoyageScore = HighYoyageScore / 3;
        }
        if (SurvivePlanet > 0)
        {
            NewSurvivePlanet = SurvivePlanet / 2;
        }

        Highscore = 0;
        HighYoyageScore = 0;
        SurvivePlanet = 0;


    }

}
