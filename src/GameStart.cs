/*
 * At startup in the scene named Scene_GameStart, sends the player to a Main-mode run on
 * SpaceTrucker difficulty while m_TutoDock is false, and to the Dock scene otherwise, each after
 * 1.0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/////////////////////////////
//
//ゲームスタートクラス
//
/////////////////////////////
public class GameStart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		if( SceneSelecter.I.GetCurrentSceneData().name == "Scene_GameStart" )
		{
            if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
            {
                //ドック帰りじゃなければチュートリアル
                GameArchive.I.SetMode(MODE.Main);
                GameArchive.I.SetDifficulty(DIFFICULTY.SpaceTrucker);
                SceneSelecter.I.ChangeScene(SCENE.Main, 1.0f);
            }
            else
            {
                //初回以降はドック行き
                SceneSelecter.I.ChangeScene(SCENE.Dock, 1.0f);
            }
        }
	}

}
