/*
 * Serializable class holding one private field each of uint, int, float and bool.
 */
using UnityEngine;

[System.SerializableAttribute]
public class ExampleLocalData 
{
    //uint,int,float,bool以外はシリアライズ化しないと保存して読み込みができない
    private uint m_UintTest;
    private int m_IntTest;
    private float m_floatTest;
    private bool m_BoolTest;
}
