using UnityEngine;

/// <summary>
/// ゲーム内の時間
/// </summary>
public static class SelnobexTime
{
    /// <summary>
    /// このフレームの進み（タイムスケール込み、ポーズ中は0）
    /// </summary>
    public static float GetWorldSpeed()
    {
        return Time.deltaTime;
    }

    /// <summary>
    /// タイムスケールを設定
    /// </summary>
    public static void SetTimeScale(float _scale)
    {
        Time.timeScale = _scale;
    }
}
