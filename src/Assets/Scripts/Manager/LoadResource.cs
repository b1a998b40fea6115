/*
 * Static wrappers over Unity's Resources API that take paths relative to a Resources folder.
 */
using UnityEngine;
using System.Collections.Generic;

//リソースフォルダから各種ファイルを読み込む
public class LoadResource
{
    // リソースフォルダからファイルパス等を入力しデータを取得する
    public static T LoadAt<T>(string _Path) where T : Object
    {
        return Resources.Load<T>(_Path);
    }

    // 全部読み込んでコレクションに返す
    public static List<T> LoadAllAt<T>(string _Path) where T : Object
    {
        // LoadAll returns the matching assets at that path, and the loop copies them into a new
        // list that stays empty when nothing matches.
        object[] showObjs = Resources.LoadAll<T>(_Path);

        List<T> showObjsList = new List<T>();

        foreach (T obj in showObjs)
        {
            //リストに追加
            showObjsList.Add(obj);
        }
        return showObjsList;
    }

    //非同期でロードする関数
    public static ResourceRequest LoadAsyncAt(string _Path)
    {
        return Resources.LoadAsync(_Path);
    }
}
