/*
 * Holds the save data in memory as a scene singleton: a version number and ranking, game, upgrade
 * and tutorial records. It moves this data to and from storage through LocalSaveData. Each
 * LOCAL_DATA value maps through LocalDataKeys to a file name and an encryption flag, and Save,
 * Load and ResetData all switch on that same value. Awake claims the static I, reads the version
 * number, then runs LoadAll; a missing file yields a fresh default object instead of a read.
 * Callers change the public fields and then call Save for that type, while LoadData rereads one
 * file and overwrites its field.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalDataMgr : MonoBehaviour
{
    //--------各キーを含んだライフスパンが長いローカルデータ(VERSION_NOは初めだけ使用)
    private int m_VersionNo;
    public int m_CurrentVersionNo = 1;  //2019/8/18現在で最新のバージョン
    public RankingData m_RankingData = new RankingData();
    public GameData m_GameData = new GameData();
    public UpgradeData m_UpgradeData = new UpgradeData();
    public TutorialData m_TutorialData = new TutorialData();
    //---------------------------

    //ファイル名を入れたキー
    private static Dictionary<LOCAL_DATA, DATA_STRUCT> LocalDataKeys = new Dictionary<LOCAL_DATA, DATA_STRUCT>(new DataTypeCompare())
    {
        { LOCAL_DATA.VERSION_NO, new DATA_STRUCT("VERSION_NO", true) },
        { LOCAL_DATA.RankingData, new DATA_STRUCT("RANKING_DATA", true) },
        { LOCAL_DATA.GameData, new DATA_STRUCT("GAME_DATA", true) },
        { LOCAL_DATA.UpgradeData, new DATA_STRUCT("UPGRADE_DATA", true) },
        { LOCAL_DATA.TutorialData, new DATA_STRUCT("TUTORIAL_DATA", true) },
    };
    /// <summary>
    /// Storage settings for each type: FileName names the stored file, and IsCrypt is passed to
    /// LocalSaveData on every save and load.
    /// </summary>
    private struct DATA_STRUCT
    {
        public string FileName;
        public bool IsCrypt;
        public DATA_STRUCT(string _key, bool _isCrypt)
        {
            FileName = _key;
            IsCrypt = _isCrypt;
        }
    }

    //----------------------------シングルトン
    public static LocalDataMgr I { get; private set; }

    private void Awake()
    {
        // Only the first instance becomes I. Later instances remove just this component and leave
        // their GameObject in place.
        if (I != null)
        {
            //２つ目以降は存在できない
            Destroy(this);
            return;
        }

        I = this;

        //１番IDを重視して読み込む
        Load(LOCAL_DATA.VERSION_NO);

        if (m_VersionNo != m_CurrentVersionNo) 
        {
            LoadAll();
        }
        else
        {
            LoadAll();
        }
    }

    //---------------データたちに入れ込む処理
    //セーブ関数
    //呼び出したい時に入れることで管理データに格納する
    //ローカルデータ側を書き込んでからファイルを書き込む
    public void Save(LOCAL_DATA _type)
    {
        // Each case writes the matching public field using the file name and crypt flag from
        // LocalDataKeys; NONE and unknown values only log an error and write nothing.
        switch (_type)
        {
            //セーブのキーを格納していない
            case LOCAL_DATA.NONE:
            default:
                Debug.LogError("データタイプが範囲外です！");
                break;
            //バージョンIDセット
            case LOCAL_DATA.VERSION_NO:
                LocalSaveData.SaveLocalData<int>(m_VersionNo, LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;
            //ランキングデータ
            case LOCAL_DATA.RankingData:
                LocalSaveData.SaveLocalData<RankingData>(m_RankingData, LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;
            //データ
            case LOCAL_DATA.GameData:
                LocalSaveData.SaveLocalData<GameData>(m_GameData, LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;
            //UpgradeData
            case LOCAL_DATA.UpgradeData:
                LocalSaveData.SaveLocalData<UpgradeData>(m_UpgradeData, LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;
            case LOCAL_DATA.TutorialData:
                LocalSaveData.SaveLocalData<TutorialData>(m_TutorialData, LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;
        }
    }

    //呼び出して元にある情報を取得する
    private void Load(LOCAL_DATA _type)
    {
        //そこにファイルがなかったら
        if (LocalSaveData.IsExistFile(LocalDataKeys[_type].FileName) == false)
        {
            // A missing file is not an error: ResetData puts a fresh default in the field, and
            // nothing is written until Save runs for that type.
            Debug.Log("データがありません。初期値を使用します:" + LocalDataKeys[_type].FileName);

            //初期データで作り直す
            ResetData(_type);
            return;
        }

        // The existence check above has already indexed LocalDataKeys, so a type with no entry
        // throws from the dictionary before it can reach the default case.
        switch (_type)
        {
            //セーブのキーを格納していない
            case LOCAL_DATA.NONE:
            default:
                Debug.LogError("データタイプが範囲外です！");
                throw new System.NullReferenceException();
            //バージョンIDゲット
            case LOCAL_DATA.VERSION_NO:
                m_VersionNo = LocalSaveData.LoadLocalData<int>(LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                break;

            //ランキングデータ
            case LOCAL_DATA.RankingData:
                m_RankingData = LocalSaveData.LoadLocalData<RankingData>(LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
               
                // Loaded ranking data is patched before use: a positive Highscore goes through
                // ConvertNewScore, and best times of zero or less become 999.
                if (m_RankingData.Highscore > 0)
                {
                    m_RankingData.ConvertNewScore();
                }

                if (m_RankingData.NewTerraHighScoreTime <= 0)
                {
                    m_RankingData.NewTerraHighScoreTime = 999;
                }
                if (m_RankingData.NewTerraLongHighScoreTime <= 0)
                {
                    m_RankingData.NewTerraLongHighScoreTime = 999;
                }

                // Writes the patched ranking straight back, so whatever ConvertNewScore and the
                // 999 defaults changed is kept in the file.
                Save(LOCAL_DATA.RankingData);
                break;
            //Player関連の大まかなデータ
            case LOCAL_DATA.GameData:
                m_GameData = LocalSaveData.LoadLocalData<GameData>(LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);
                // A stored unlock level below 1 is raised to 1 in memory; this case does not save
                // it back.
                if (m_GameData.m_ShipUnlockLv < 1) { m_GameData.m_ShipUnlockLv = 1; }
                break;
            //UpgradeData
            case LOCAL_DATA.UpgradeData:
                m_UpgradeData = LocalSaveData.LoadLocalData<UpgradeData>(LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);

                //新規に追加した武器を、昔プレイしていたデータに対応させるためのnullチェック処理
                if(m_UpgradeData.m_MissileData == null) { m_UpgradeData.m_MissileData = new UpgradeWeaponData(); }
                if(m_UpgradeData.m_BouncyShotData == null) { m_UpgradeData.m_BouncyShotData = new UpgradeWeaponData(); }
                if (m_UpgradeData.m_ArmorData == null) {m_UpgradeData.m_ArmorData = new UpgradeWeaponData(); }
                break;
            //TutorialData
            case LOCAL_DATA.TutorialData:
                m_TutorialData = LocalSaveData.LoadLocalData<TutorialData>(LocalDataKeys[_type].IsCrypt, LocalDataKeys[_type].FileName);

                break;
        }
    }

    //初期化処理
    //ここで初期化するときに格納してるの無かったら初期格納して
    //そのキーが追加されていない場合は、格納されていないので注意
    private void ResetData(LOCAL_DATA _data)
    {
        // Each case replaces the field with a new default object; NONE and unknown values leave
        // everything as it is.
        switch (_data)
        {
            //リセットしない
            case LOCAL_DATA.NONE:
            default:
                //nullをセットするとそこでエラーになるので注意
                break;
            //IdをIntでゲット
            case LOCAL_DATA.VERSION_NO:
                m_VersionNo = 0; 
                break;
            //ランキングデータ
            case LOCAL_DATA.RankingData:
                m_RankingData = new RankingData();
                break;
            //ゲームのデータ
            case LOCAL_DATA.GameData:
                m_GameData = new GameData();
                // The music list is created here, so a reset GameData has an empty, non-null list.
                m_GameData.m_SelectedMusicList = new List<int>();
                break;
            //Upgradeのデータ
            case LOCAL_DATA.UpgradeData:
                m_UpgradeData = new UpgradeData();
                break;
            //Tutorialのデータ
            case LOCAL_DATA.TutorialData:
                m_TutorialData = new TutorialData();
                break;
        }
    }

    //削除
    public void DeleteAllLocalData()
    {
        // Walks the integer values 0 to 4, skips whichever equals NONE, and deletes each file
        // named in LocalDataKeys. LoadAll then refills every field, falling back to defaults
        // because the files are gone.
        var count = 5;

        for (int i = 0; i < count; i++)
        {
            if (i != (int)LOCAL_DATA.NONE)
            {
                //str_prefsキーの要素を削除
                LocalSaveData.DeleteLocalData(LocalDataKeys[(LOCAL_DATA)i].FileName);
            }
        }

        //他の初期化をするものは終わった後に
        LoadAll();
    }

    public void DeleteLocalData(LOCAL_DATA _data)
    {
        //str_prefsキーの要素を削除
        LocalSaveData.DeleteLocalData(LocalDataKeys[_data].FileName);
        // Only this one field is reset in memory and nothing is saved, so the file stays absent
        // until Save runs for that type.
        ResetData(_data);
    }

    //データを全てメモリに即反映させる
    private void LoadAll()
    {
        // Loads the integer values 0 to 4 cast to LOCAL_DATA, in that order, overwriting each
        // field from its file or with defaults.
        var count = 5;

        for (int i = 0; i < count; i++)
        {
            Load((LOCAL_DATA)i);
        }
    }

    //任意のタイミングでロードする
    public void LoadData(LOCAL_DATA _data)
    {
        // Public entry to Load that rereads one type from storage and discards any unsaved changes
        // to that field.
        Load(_data);
    }
}
