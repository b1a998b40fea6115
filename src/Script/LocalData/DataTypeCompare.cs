/*
 * Compares LOCAL_DATA keys with == and hashes them by their integer cast; LocalDataMgr's key
 * dictionary uses it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataTypeCompare : IEqualityComparer<LOCAL_DATA>
{
    public bool Equals(global::LOCAL_DATA _x, global::LOCAL_DATA _y)
    {
        return _x == _y;
    }

    public int GetHashCode(global::LOCAL_DATA _obj)
    {
        return (int)_obj;
    }
}
