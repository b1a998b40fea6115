/*
 * In Awake, shrinks the camera's viewport rect to a centered x_aspect:y_aspect area (9:16 by
 * default), leaving bars on two sides.
 */
using UnityEngine;

/// <summary>
/// カメラのアスペクト比固定
/// </summary>
public class CameraAspectLock : MonoBehaviour {

	//パブリック
	public float x_aspect = 9f;
	public float y_aspect = 16f;

	// Use this for initialization
	void Awake () {

		Camera camera = GetComponent<Camera>();
		
		//比率から算出したい場合は(条件は比率だけ)
		Rect rect = calcAspect(x_aspect, y_aspect);

		camera.rect = rect;
	}

	private Rect calcAspect(float width, float height){

		//目標とするアスペクト比を計算
		float targetAspect = width / height;
		//機種のアスペクト比を計算
		float currentAspect = (float)Screen.width / Screen.height;

		//機種の比率と目標比率を計算
		float adjustmentRatio = currentAspect / targetAspect;

		Rect rect = new Rect(0.0f, 0.0f , 1.0f , 1.0f);

		//機種の比率が大きかったら、横の範囲が長くなって均等にならないので、
		//高さを下げて長方形の形にする(上限と下限を白くする感じにして端の描画を防ぐ為)
		if( 1.0f > adjustmentRatio ){
			
			//移す高さの状態、たとえば2/3とすると1/3までが中央になる
			rect.x = 0.0f;
			// At 9:16 on a 1080x2340 screen the ratio is about 0.82, so a height of 0.82 and y of
			// about 0.09 leave equal bars above and below.
			rect.y = ( 1.0f - adjustmentRatio ) / 2.0f;
			rect.width = 1.0f;
			rect.height = adjustmentRatio;
		}else{

			//上の逆、横の領域が長い状態にし、端の描画を防ぐ(この例ではオートでここには成らない)
			float invert = 1.0f / adjustmentRatio;	
			
			//移す横幅の状態、たとえば2/3とすると1/3までが中央になる
			rect.x = ( 1.0f - invert ) / 2.0f;
			rect.y = 0.0f;
			// On a 1536x2048 screen the ratio is 1.33 and invert is 0.75, so x 0.125 and width
			// 0.75 leave equal bars at the sides.
			rect.width = invert;
			rect.height = 1.0f;
		}

		return rect;
	}
}
