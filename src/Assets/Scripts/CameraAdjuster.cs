/*
 * Rescales the orthographic size once in Awake so a 1920x1080 design fits the current screen.
 */
using UnityEngine;

public class CameraAdjuster : MonoBehaviour
{
    void Awake() {

        //コンポーネントがついているオブジェクトを格納
        Camera camera = GetComponent<Camera>();

        //カメラの大きさを変えたい解像度のサイズ(アスペクト比を1920.1080以外にしたい場合ここを変えて)
        float targetAspect = 1920.0f / 1080.0f;

        //アスペクト比を計算
        float currentAspect = (float)Screen.width / Screen.height;

        //比率を計算
        float adjustmentRatio = currentAspect / targetAspect;

        //orthographicSizeを修正
        float preSize = camera.orthographicSize;
        // A 1080x1920 screen gives a value of about 3.16, so a size of 5 becomes about 15.8.
        float value = 1/ adjustmentRatio;

        camera.orthographicSize = preSize * value;
    }
}
