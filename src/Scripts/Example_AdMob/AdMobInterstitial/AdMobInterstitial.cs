using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections;

public class AdMobInterstitial : MonoBehaviour
{
    InterstitialAd interstitial;
    System.Action m_InterstitialCallBack;
    AdRequest request;

    //インスペクタ上から設定する場所
    [SerializeField, Header("iOS版インターステイシャルのUnitId")]
    private string m_IosInterstitialAdUnitId = string.Empty;
    [SerializeField, Header("Android版インターステイシャルのUnitId")]
    private string m_AndroidInterstitialAdUnitId = string.Empty;
    private string m_InterstitialAdUnitId = string.Empty;

    public static AdMobInterstitial I
    {
        get; private set;
    }

    private void Awake()
    {
        //-- Singleton
        if (I != null){
            Destroy(this);
            return;
        }

        I = this;
    }

    void Start()
    {
#if UNITY_IOS
        m_InterstitialAdUnitId = m_IosInterstitialAdUnitId;
#else
        m_InterstitialAdUnitId = m_AndroidInterstitialAdUnitId;
#endif

        // 広告の初期化
        RequestAdAndLoad();
    }

    void RequestAdAndLoad()
    {
        interstitial = new InterstitialAd(m_InterstitialAdUnitId);
        request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(AdMobReward.I.m_TextDeviceId01)
            .AddTestDevice(AdMobReward.I.m_TextDeviceId02)
            .AddTestDevice(AdMobReward.I.m_TextDeviceId03)
            .Build();

        // インスタンスにイベントハンドラを登録する
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        //インターステイシャルリクエスト！
        interstitial.LoadAd(request);
    }

    //広告画面を遷移するとき
    public void Show(System.Action _handler)
    {
        //広告のコールバックをセーブっと。呼び出しタイミングは色々あるのでセット。基本閉じたら必ず呼ばれます。
        m_InterstitialCallBack = _handler;

        //広告IDがセットされていない場合はここから先へはいかないので返す
        if (m_InterstitialAdUnitId == string.Empty)
        {
            Debug.Log("実際はインターステイシャル広告表示されました");
            _handler();
            return;
        }

        if (interstitial.IsLoaded())
        {
            SoundMgr.I.FadeVolOffBgmAndEnv(0, 0.5f);
            //表示！
            interstitial.Show();
            return;
        }
        else
        {
            Debug.Log("広告がロードされていません。破棄し、再度リクエストします。");
            interstitial.Destroy();
            RequestAdAndLoad();

            m_InterstitialCallBack();
        }
    }

    private IEnumerator DelayAfterAd()
    {
        yield return null; //１フレ待った後の後半

        //bgm再生！
        SoundMgr.I.FadeRePlayBgmAndEnv(0.5f);
    }

    //広告が読み込みできた時に呼ばれる
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    //広告が読み込みできなかった時に呼ばれる
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    // 広告画面から戻ってきた時に呼ばれる
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        StartCoroutine(DelayAfterAd());

        interstitial.Destroy();
        RequestAdAndLoad();

        //コールバック
        m_InterstitialCallBack();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }
}
