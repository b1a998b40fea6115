/*
 * Plays BGM through two AudioSources that it adds to its own object, alternating between them so
 * one can fade out while the other fades in. SE plays as one-shots on a third source. ApplyBgmVol
 * sets each BGM source's volume as base volume × fade rate × the shared vol-off rate × user volume
 * / 100. The DOTween tweens, which run in unscaled time with one ID per source plus one for
 * vol-off, change only those rates and call ApplyBgmVol on every step. Clips are cached by path,
 * and user volumes are read from PlayerPrefs in Awake and written back by SaveSoundSetting.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// サウンドマネージャー
/// BGMとSEをAudioSourceで鳴らす（データはSoundMaster、パスはSoundDefine / ResourcePath）
/// 常駐オブジェクトに置く
/// </summary>
public class SoundMgr : MonoBehaviour
{
    public static SoundMgr I { get; private set; }


    //----フィールド----

    //ユーザーが設定したBGMボリューム（0～100）
    public int m_BgmUserVol = 100;

    //ユーザーが設定したSEボリューム（0～100）
    public int m_SeUserVol = 100;

    //PlayerPrefsのキー
    private const string BGM_VOLUME_KEY = "BGM_VOLUME";
    private const string SE_VOLUME_KEY = "SE_VOLUME";

    //ビジュアライズの大きさの倍率（音量1で0.2）
    private const float VISUALIZE_RATE = 0.2f;

    //BGM用（クロスフェード用に2つ）
    private AudioSource[] m_BgmSources = new AudioSource[2];

    //SE用
    private AudioSource m_SeSource;

    //今鳴らしているBGMの番号
    private int m_CurrentBgmNo = 0;

    //BGMそれぞれの基本ボリューム（データ×呼び出し側の指定）
    private float[] m_BgmBaseVol = new float[2];

    //BGMそれぞれのフェードの割合
    private float[] m_BgmFadeRate = new float[2];

    //BGMと環境音を落とす割合（FadeVolOffBgmAndEnv / FadeRePlayBgmAndEnv）
    private float m_VolOffRate = 1f;

    //読み込んだクリップ
    private Dictionary<string, AudioClip> m_ClipCache = new Dictionary<string, AudioClip>();

    //ツイーンのID
    private static readonly string[] BGM_TWEEN_ID = { "SoundMgr_Bgm0", "SoundMgr_Bgm1" };
    private const string VOL_OFF_TWEEN_ID = "SoundMgr_VolOff";


    void Awake()
    {
        // 重複したインスタンスを対処
        if (I != null)
        {
            // A duplicate removes only this component and returns before adding any AudioSources.
            Destroy(this);
            return;
        }

        I = this;

        // The sources are created at runtime with AudioSource defaults. m_BgmBaseVol and
        // m_BgmFadeRate start at 0, so BGM volume works out to 0 until PlayBgm fills them in.
        m_BgmSources[0] = gameObject.AddComponent<AudioSource>();
        m_BgmSources[1] = gameObject.AddComponent<AudioSource>();
        m_SeSource = gameObject.AddComponent<AudioSource>();

        // 保存した設定を読み込む
        m_BgmUserVol = PlayerPrefs.GetInt(BGM_VOLUME_KEY, 100);
        // A missing key gives 100. Stored values are not clamped here; the ChangedXxxByUser
        // methods clamp.
        m_SeUserVol = PlayerPrefs.GetInt(SE_VOLUME_KEY, 100);
    }


    /// <summary>
    /// 今鳴らしているBGMのAudioSource
    /// </summary>
    public AudioSource CurrentBgmSource
    {
        get { return m_BgmSources[m_CurrentBgmNo]; }
    }


    /// <summary>
    /// 音楽に合わせてビジュアルを動かす大きさ（0～0.2くらい）
    /// 実際の波形は無いので、BGMが鳴っているかとその音量から出す
    /// </summary>
    public float VisiualizeSize
    {
        get
        {
            if (!CurrentBgmSource.isPlaying)
            {
                return 0f;
            }
            // For example, a BGM volume of 0.5 gives 0.1.
            return CurrentBgmSource.volume * VISUALIZE_RATE;
        }
    }


    /// <summary>
    /// SEを鳴らす
    /// _pitch, _delayはどの呼び出しも1と0なので使わない
    /// </summary>
    public void PlaySe(SeType _type, float _vol = 1f, float _pitch = 1f, float _delay = 0f)
    {
        if (_type == SeType.None)
        {
            return;
        }

        SeData data = SoundMaster.I.GetData(_type);
        AudioClip clip = LoadClip(ResourcePath.GetPath(ResourcePath.RESOURCE_TYPE.SeClip) + _type.ToString());

        // For example, a BaseVol of 0.8, _vol of 1 and user volume of 50 plays at 0.4. m_SeUserVol
        // is read on every call, so a changed setting applies to the next SE.
        m_SeSource.PlayOneShot(clip, data.BaseVol * _vol * m_SeUserVol / 100f);
    }


    /// <summary>
    /// BGMを鳴らす（クリップはすぐに差し替わる）
    /// _isCrossFade : 前のBGMを_fadeTimeで消すか（falseならすぐ止める）
    /// _fadeTime    : フェードインとクロスフェードの時間
    /// _isLoop      : ループするか（データのIsloopも見る）
    /// </summary>
    public void PlayBgm(BgmType _type, float _vol = 1f, bool _isCrossFade = true, float _fadeTime = 0f, bool _isLoop = true)
    {
        BgmData data = SoundMaster.I.GetData(_type);
        AudioClip clip = LoadClip(SoundDefine.GetBgmPath(_type));

        // 前のBGMを止める
        int prevNo = m_CurrentBgmNo;
        // With a crossfade, the old source fades to 0 and stops when the tween ends. A crossfade
        // with a _fadeTime of 0 takes the else branch and stops the old source at once.
        if (_isCrossFade && _fadeTime > 0f)
        {
            FadeBgm(prevNo, 0f, _fadeTime, true);
        }
        else
        {
            DOTween.Kill(BGM_TWEEN_ID[prevNo]);
            m_BgmSources[prevNo].Stop();
        }

        // 次のBGMを鳴らす
        m_CurrentBgmNo = 1 - prevNo;
        AudioSource source = m_BgmSources[m_CurrentBgmNo];
        DOTween.Kill(BGM_TWEEN_ID[m_CurrentBgmNo]);
        source.clip = clip;
        // The BGM loops only when both the caller and the BGM data allow it.
        source.loop = _isLoop && data.Isloop;
        m_BgmBaseVol[m_CurrentBgmNo] = data.BaseVol * _vol;

        // The new BGM fades in from 0 to 1 over _fadeTime even when _isCrossFade is false; in that
        // case the old one has already stopped.
        if (_fadeTime > 0f)
        {
            m_BgmFadeRate[m_CurrentBgmNo] = 0f;
            FadeBgm(m_CurrentBgmNo, 1f, _fadeTime, false);
        }
        else
        {
            m_BgmFadeRate[m_CurrentBgmNo] = 1f;
        }

        // Volume is applied before Play, so the source does not start at a volume left over from
        // its last use, such as full volume at the start of a fade-in.
        ApplyBgmVol();
        source.Play();
    }


    /// <summary>
    /// BGMを止める（_fadeTimeがあればフェードアウトしてから）
    /// </summary>
    public void StopBgm(float _fadeTime = 0f)
    {
        if (_fadeTime > 0f)
        {
            // m_CurrentBgmNo is unchanged, so CurrentBgmSource and VisiualizeSize keep following
            // this source until the fade ends and stops it.
            FadeBgm(m_CurrentBgmNo, 0f, _fadeTime, true);
        }
        else
        {
            DOTween.Kill(BGM_TWEEN_ID[m_CurrentBgmNo]);
            CurrentBgmSource.Stop();
        }
    }


    /// <summary>
    /// BGMと環境音の音量を落とす（広告、ボム、ミスの時）
    /// 環境音を鳴らす呼び出しは無いので、BGMだけが対象
    /// </summary>
    public void FadeVolOffBgmAndEnv(float _vol, float _time)
    {
        // _vol becomes the target vol-off rate that multiplies both BGM sources. For example, 0.3
        // brings them to 30% of their volume.
        FadeVolOffRate(_vol, _time);
    }


    /// <summary>
    /// 落としたBGMと環境音の音量を戻す
    /// </summary>
    public void FadeRePlayBgmAndEnv(float _time)
    {
        FadeVolOffRate(1f, _time);
    }


    /// <summary>
    /// ユーザーがBGMボリュームを変えた
    /// </summary>
    public void ChangedBgmVolByUser(int _vol)
    {
        // The value is clamped to 0..100, so 150 becomes 100, and it is applied to the playing BGM
        // right away.
        m_BgmUserVol = Mathf.Clamp(_vol, 0, 100);
        ApplyBgmVol();
    }


    /// <summary>
    /// ユーザーがSEボリュームを変えた
    /// </summary>
    public void ChangedSeVolByUser(int _vol)
    {
        // No apply step is needed, since PlaySe reads m_SeUserVol on each call.
        m_SeUserVol = Mathf.Clamp(_vol, 0, 100);
    }


    /// <summary>
    /// ボリュームの設定を保存
    /// </summary>
    public void SaveSoundSetting()
    {
        PlayerPrefs.SetInt(BGM_VOLUME_KEY, m_BgmUserVol);
        PlayerPrefs.SetInt(SE_VOLUME_KEY, m_SeUserVol);
    }


    //----内部----

    // クリップを読み込む（一度読んだものは使い回す）
    private AudioClip LoadClip(string _path)
    {
        AudioClip clip;
        // The cache key is the full resource path, so each path is loaded once and the same clip
        // is returned afterwards.
        if (!m_ClipCache.TryGetValue(_path, out clip))
        {
            clip = LoadResource.LoadAt<AudioClip>(_path);
            m_ClipCache[_path] = clip;
        }
        return clip;
    }

    // BGMのフェード（タイムスケールに関係なく進む）
    private void FadeBgm(int _no, float _rate, float _time, bool _stopOnEnd)
    {
        // Killing the tween with the same ID first keeps two fades from driving one rate at once.
        // The killed tween's OnComplete, including any Stop, does not run.
        DOTween.Kill(BGM_TWEEN_ID[_no]);
        // The getter starts from the current rate, so an interrupted fade carries on from where it
        // stopped. For example, a fade from 0.6 to 0 still takes the full _time.
        DOTween.To(() => m_BgmFadeRate[_no], num => { m_BgmFadeRate[_no] = num; ApplyBgmVol(); }, _rate, _time)
            .SetEase(Ease.Linear)
            .SetUpdate(true)
            .SetId(BGM_TWEEN_ID[_no])
            .OnComplete(() =>
            {
                if (_stopOnEnd)
                {
                    m_BgmSources[_no].Stop();
                }
            });
    }

    // 全体の音量を落とす割合のフェード（タイムスケールに関係なく進む）
    private void FadeVolOffRate(float _rate, float _time)
    {
        DOTween.Kill(VOL_OFF_TWEEN_ID);
        DOTween.To(() => m_VolOffRate, num => { m_VolOffRate = num; ApplyBgmVol(); }, _rate, _time)
            .SetEase(Ease.Linear)
            .SetUpdate(true)
            .SetId(VOL_OFF_TWEEN_ID);
    }

    // BGMのAudioSourceに音量を反映
    private void ApplyBgmVol()
    {
        for (int i = 0; i < m_BgmSources.Length; i++)
        {
            // For example, a base of 0.8 × fade rate 0.5 × vol-off rate 1 × user volume 50 / 100
            // gives 0.2.
            m_BgmSources[i].volume = m_BgmBaseVol[i] * m_BgmFadeRate[i] * m_VolOffRate * m_BgmUserVol / 100f;
        }
    }
}
