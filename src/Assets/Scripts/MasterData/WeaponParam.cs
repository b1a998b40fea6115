/// <summary>
/// 武器のパラメーター
/// </summary>
[System.Serializable]
public class WeaponParam
{
    //ダメージ
    public int Damage;
    //弾の速さ
    public float MoveSpeed;
    //貫通するかどうか
    public bool IsPanetrate;
}
