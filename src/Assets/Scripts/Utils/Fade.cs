/*
 * Fades a CanvasGroup's alpha with DOTween. FadeIn and FadeOut both go through FadeTo, which first
 * kills any tween on the group, so the newest fade or DirectRange set replaces the running one.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// UIのフェード
/// CanvasGroupのalphaを動かす（1 = 全部見える、0 = 見えない）
/// タイムスケール0（ポーズ中）でも動く
/// </summary>
public class Fade : MonoBehaviour
{
    //フェードするCanvasGroup（未設定なら同じオブジェクトのもの）
    [SerializeField]
    private CanvasGroup m_CanvasGroup = null;

    /// <summary>
    /// The CanvasGroup is looked up once on first use and then kept in the serialized field.
    /// </summary>
    private CanvasGroup Group
    {
        get
        {
            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = GetComponent<CanvasGroup>();
            }
            return m_CanvasGroup;
        }
    }

    /// <summary>
    /// すぐにその値にする
    /// </summary>
    public float DirectRange
    {
        get { return Group.alpha; }
        set
        {
            // Killing without completing means an interrupted fade's _onDone callback is never
            // called.
            Group.DOKill();
            Group.alpha = value;
        }
    }

    /// <summary>
    /// 1（全部見える）までフェード
    /// </summary>
    public void FadeIn(float _time, System.Action _onDone)
    {
        FadeTo(1f, _time, _onDone);
    }

    /// <summary>
    /// _rangeまでフェード（0.5でうす暗く、0で消す）
    /// </summary>
    public void FadeOut(float _time, System.Action _onDone, float _range)
    {
        FadeTo(_range, _time, _onDone);
    }

    private void FadeTo(float _range, float _time, System.Action _onDone)
    {
        Group.DOKill();
        // The fade is linear: for example, from 0 to 1 over 2 seconds gives an alpha of 0.5 at 1
        // second.
        Group.DOFade(_range, _time)
            .SetEase(Ease.Linear)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                // _onDone may be null when the caller needs no notice.
                if (_onDone != null)
                {
                    _onDone();
                }
            });
    }
}
