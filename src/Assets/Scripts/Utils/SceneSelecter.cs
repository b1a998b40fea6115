/*
 * Scene singleton that switches scenes behind a fade. ChangeScene tweens TempFade, which drives
 * m_FadeImage.DirectRange, up to 1, then shows a loading bar while LoadSceneAndWait loads the
 * scene asynchronously. Afterwards it fades the filter out and tweens TempFade back to 0. All
 * tweens use SetUpdate(true), so they run even when Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

/// <summary>
/// シーン管理クラス
/// </summary>
public class SceneSelecter : MonoBehaviour
{

    //現在のシーン
    private SCENE m_CurrentScene;

    [SerializeField]
    private Image m_FadeFilter;

    [SerializeField]
    private Fade m_FadeImage;

    [SerializeField]
    private Text m_LodingText;

    [SerializeField]
    private Image m_LodingImage;

    private float m_FadeRate;

    //プロパティ
    public static SceneSelecter I
    {
        get; private set;
    }

    void Awake()
    {
        //二重起動なら消す
        if ( I != null )
        {
            Destroy( this );
            return;
        }

        I = this;
    }

    public float TempFade
    {
        get { return m_FadeRate; }
        // The setter is the tween target, so every tween step also pushes the value into
        // m_FadeImage.DirectRange.
        set { m_FadeRate = value; m_FadeImage.DirectRange = m_FadeRate; }
    }

    /// <summary>
    /// シーンの切り替え
    /// </summary>
    public void ChangeScene(SCENE _scene, float _fadeTime = 1.0f )
    {
        string loadSceneKey = CommonDefine.GetSceneString( _scene );

        DOTween.To( () => TempFade, num => TempFade = num, 1, _fadeTime ).SetUpdate(true).SetEase( Ease.Linear ).OnComplete
            ( () =>
            {
                //フェードの幕を出す
                m_FadeFilter.enabled = true;
                m_LodingText.enabled = true;
                m_LodingImage.enabled = true;

                //シーンを切り替える
                StartCoroutine( LoadSceneAndWait( loadSceneKey, _fadeTime ) );
            } );

        // Set at call time, before the fade and load finish, so GetCurrentScene already reports
        // the requested scene during the transition.
        m_CurrentScene = _scene;
    }

    IEnumerator LoadSceneAndWait(string _sceneName,float _fadeTime)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync( _sceneName );

        while ( async.isDone == false )
        {
            // Fills the loading image with the load progress, from 0 to 1, each frame until the
            // load is done.
            m_LodingImage.fillAmount = async.progress;

            yield return null;
        }

        m_LodingText.enabled = false;
        m_LodingImage.enabled = false;

        m_FadeFilter.DOFade( 0.0f , 0.5f ).SetUpdate( true ).OnComplete( () =>
         {
             m_FadeFilter.enabled = false;

             //フェード用のカーテンを隠しとく
             m_FadeFilter.DOFade( 1.0f , 0.0f ).SetUpdate( true );
         } );

        //フェードの幕を隠す
        DOTween.To( () => TempFade , num => TempFade = num , 0.0f , _fadeTime ).SetEase( Ease.Linear ).SetUpdate( true );
    }

    /// <summary>
    /// 現在のシーンを取得
    /// </summary>
    public SCENE GetCurrentScene()
    {
        return m_CurrentScene;
    }

    /// <summary>
    /// 現在のシーンデータ取得
    /// </summary>
    public Scene GetCurrentSceneData()
    {
        return SceneManager.GetActiveScene();
    }
}
