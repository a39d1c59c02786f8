using UnityEngine;

/// <summary>
/// What a garage asset prefab is: its place in the item table, id, name, required level and price.
/// </summary>
public class AssetBase : MonoBehaviour
{
    public byte type0;
    public byte type1;
    public byte assetID;
    public string assetName;
    public byte tier;
    public int price;
}
