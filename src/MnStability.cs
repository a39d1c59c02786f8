/*
 * Makes its GameObject persist across scene loads as one instance.
 */
using UnityEngine;

public class MnStability : MonoBehaviour {

    public static MnStability ins
    {
        get;
        private set;
    }

    void Awake()
    {
        if (ins)
        {
            // Any later copy, such as one in a reloaded scene, destroys itself, so the first
            // instance is kept.
            Destroy(gameObject);
        }
        else
        {
            ins = this;
            DontDestroyOnLoad(gameObject);
        }
    }
	
}
