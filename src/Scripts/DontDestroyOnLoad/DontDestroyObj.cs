/*
 * Keeps the first instance's GameObject across scene loads; later duplicates destroy their whole
 * GameObject.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour
{
    public static DontDestroyObj I { get; private set; }

    void Awake()
    {
        if (I != null){
            Destroy(gameObject);
            return;
        }

        I = this;
        DontDestroyOnLoad(this);
    }
}
