using UnityEngine;

/// <summary>
/// A garage button for a sub-menu type or an item of the grid.
/// </summary>
public class AssetBaseButton : MonoBehaviour {

    public byte order;
    public byte type0;
    public byte type1;
    public string assetName;
    public GameObject lockSprite;
    public UILabel label;

    /// <summary>
    /// In Start, as the builders set assetName right after Instantiate.
    /// </summary>
    void Start() {
        label.text = assetName;
    }

    public void ClickOnType0() {
        MnGarageUI.ins.ChangeType0(type0, type1);
    }

    public void ClickOnType1() {
        MnGarageUI.ins.ChangeType1(type0, type1, order);
    }
}
