/*
 * Holds shared scene asset references, such as the car prefab, item table and collider sets,
 * behind a lazily found static instance.
 */
using UnityEngine;

public class MnAssets : MonoBehaviour {

    static MnAssets _ins;

    public GameObject carBase;

    public ItemTable itemTable;

    public GameObject[] dragColliders;

    public GameObject[] driftColliders;

    public static MnAssets ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnAssets>();
            }
            return _ins;
        }
    }

    void Awake()
    {
        // Index references are built in Awake so the table is ready before other scripts' Start
        // methods run.
        itemTable.BuildIndexReferances();
    }
}
