/*
 * Waits one second after Start, then loads the game start scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// 次のシーンをロード
/// </summary>
public class LoadStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DOVirtual.DelayedCall(1.0f, () =>
        {
            // The delay is a DOTween call, and the coroutine runs on this component.
            StartCoroutine(LoadSceneAndWait("Scene_GameStart"));
        });
    }

    // 指定のシーンに遷移する。
    private IEnumerator LoadSceneAndWait(string _sceneName)
    {
        //非同期でシーンを読み込む
        AsyncOperation async = SceneManager.LoadSceneAsync(_sceneName);

        //読み込みが終わるまで待機する
        while (!async.isDone)
        {
            // Yields one frame per check until loading completes; nothing runs after the loop.
            yield return null;
        }
    }
}
