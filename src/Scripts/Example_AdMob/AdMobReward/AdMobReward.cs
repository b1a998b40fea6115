using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections;

public class AdMobReward : MonoBehaviour
{
    AdRequest adRequest;
    RewardBasedVideoAd rewardBasedVideo;

    System.Action rewardedHandler ; //個別報酬処理。
    System.Action m_EndRewardHandler;//全て終了後の報酬処理。
    
    private static bool rewardBasedEventHandlersSet = false;

    //インスペクタ上から設定する場所
    [HeaderAttribute("iOS版のアプリID")]
    public string m_IosAppId = string.Empty;
    [HeaderAttribute("Android版のアプリID")]
    public string m_AndroidAppId = string.Empty;
    [SerializeField, HeaderAttribute("iOS版動画リワードのUnitId")]
    private string m_IosRewardAdUnitId = string.Empty;
    [SerializeField, HeaderAttribute("Android版動画リワードのUnitId")]
    private string m_AndroidRewardAdUnitId = string.Empty;
    [SerializeField, HeaderAttribute("テスト用デバイスID")]
    public string m_TextDeviceId01 = string.Empty;
    [SerializeField]
    public string m_TextDeviceId02 = string.Empty;
    [SerializeField]
    public string m_TextDeviceId03 = string.Empty;
    private string m_RewardAdUnitId = string.Empty;

    public static AdMobReward I { get; private set; }

    public System.Action m_NotAlreadyAction = null;

    private void Awake()
    {
        //-- Singleton
        if (I != null)
        {
            Destroy(this);
            return;
        }

        I = this;
    }

    //破棄される時はデリゲートを外し、次のインスタンスが登録し直せるようにする
    private void OnDestroy()
    {
        if (rewardBasedVideo == null) { return; }

        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        rewardBasedEventHandlersSet = false;
    }

    void Start()
    {
        string appId = string.Empty;

#if UNITY_IOS
        appId = m_IosAppId;
        m_RewardAdUnitId = m_IosRewardAdUnitId;
#else
        appId = m_AndroidAppId;
        m_RewardAdUnitId = m_AndroidRewardAdUnitId;
#endif
        // アプリのIDを設定、広告の初期化
        MobileAds.Initialize(appId);
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        AdRequestAndLoad();
    }

    public void AdRequestAndLoad()
    {
        adRequest = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")//エディタ上のシミュレータだけでなく、全機種でも使える
            .AddTestDevice(m_TextDeviceId01) //実機の端末IDを登録している場合はここに指定
            .AddTestDevice(m_TextDeviceId02)
            .AddTestDevice(m_TextDeviceId03)
            .Build();

        //リクエスト終了後に呼ばれるデリゲートメソッドをここで登録
        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded; //ロードできたら
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad; //ロードに失敗したら
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened; //アドオープンしたら
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted; //アドが開始したら
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded; //リワードされたら
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed; //アドが終了したら
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication; //他アプリに移行した時

            rewardBasedEventHandlersSet = true;
        }

        //リクエストする！(ロードする)
        rewardBasedVideo.LoadAd(adRequest, m_RewardAdUnitId);
    }

    /// <summary>
    /// 動画広告が読み込めているかどうかの判断と再度の広告リクエスト
    /// </summary>
    public bool CheckLoadAd()
    {
        if(rewardBasedVideo.IsLoaded() == true) { return true; }
        else
        {
            if(GameArchive.I.RegionIsJapan() == true)
            {
                CommonDialog.I.AddText("すみません。広告を読み込めていません。", 3);
            }
            else
            {
                CommonDialog.I.AddText("Sorry, It can't load Ad Video now.", 3);
            }

            AdRequestAndLoad();
            return false;
        }
    }

    //広告画面に遷移するとき
    public void Show(System.Action handler ,System.Action _notAlreadyAct = null)
    {
        // 広告が読み込まれているかチェック
        m_NotAlreadyAction = _notAlreadyAct;

        //広告IDがセットされていない場合はここから先へはいかないので返す
        if (m_RewardAdUnitId == string.Empty) {
            handler();
            m_EndRewardHandler();
            return;
        }

        if (rewardBasedVideo.IsLoaded())
        {
            //広告リワードデリゲートに、受け取ったデリゲートメソッドを入れる。
            rewardedHandler = handler;

            //リワードBGMにする
            SoundMgr.I.FadeVolOffBgmAndEnv(0, 0.5f);

            //広告表示
            rewardBasedVideo.Show();
        }
        else
        {
            if (GameArchive.I.RegionIsJapan() == true)
            {
                CommonDialog.I.AddText("すみません。広告を読み込めていません。", 3);
            }
            else
            {
                CommonDialog.I.AddText("Sorry, It can't load Ad Video now.", 3);
            }

            //広告を見られなかった時の処理は外から渡されたらそっちを。そうでなければフィーバー処理を呼んでいる感じ
            if (m_NotAlreadyAction != null)
            {
                m_NotAlreadyAction();
            }
            else
            {
                m_EndRewardHandler();
            }
            //リクエストし直す(ロードが完了するまでのあいだ、広告は表示されない)
            AdRequestAndLoad();
        }
    }

    //報酬処理デリゲートセット
    public void SetEndRewardedHandler(System.Action handler)
    {
        m_EndRewardHandler = handler;
    }

    //広告が読み込みできた時
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    //広告読み込みに失敗した時
    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
    {
    }

    //ビデオ広告が始まった時や、ビデオ再生中にやられた時
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        //広告画面が起ち上がっているタイミング
    }

    //広告が見終わった時に呼ばれる。(途中で切ると呼ばれない)
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        //報酬処理を呼ぶ
        rewardedHandler();
    }

    //広告から画面に戻ってくるタイミング
    //エラー画面から戻ってきた時も呼ばれる（ヌルだと止まるので生成）
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        StartCoroutine(DelayAfterAd());

        AdRequestAndLoad();

        m_EndRewardHandler();
    }

    private IEnumerator DelayAfterAd()
    {
        yield return null; //１フレ待った後の後半

        //ゲーム内BGMとSEに戻る
        SoundMgr.I.FadeRePlayBgmAndEnv(0.5f);
    }

    //動画を見ている最中に待受に戻ったりするとき
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }
}
