/*
 * Builds one sub-menu button per value of the enum tied to baseType, tags each with type0 =
 * baseType and type1 = that value, then lays out the grid.
 */
using UnityEngine;
using System;

public class SubMenuBuilder : MonoBehaviour {

    public GameObject button;
    public AssetType baseType;

    void Start() {
        DecideEnumType();
        GetComponent<UIGrid>().Reposition();
    }

    //type0 is predefined for this script
    void DecideEnumType() {
        // Color types list body types, the same as body menus; the enum value passed only picks
        // the enum type.
        switch (baseType) {
            case AssetType.BodyType:
                BuildSubMenuButtons(BodyType.Car);
                break;
            case AssetType.SoundType:
                BuildSubMenuButtons(SoundType.Engine);
                break;
            case AssetType.ColorType:
                BuildSubMenuButtons(BodyType.Car);
                break;
        }
    }

    void BuildSubMenuButtons(System.Enum enumType) {
        byte type0 = (byte)baseType;
        // Unboxing each enum value to byte works only when the enum's underlying type is byte;
        // otherwise it throws.
        foreach (byte type1 in Enum.GetValues(enumType.GetType())) {
            GameObject buttonCopy = (GameObject)Instantiate(button);
            buttonCopy.transform.parent = transform;
            buttonCopy.transform.Reset();
            AssetBaseButton assetButton = buttonCopy.GetComponent<AssetBaseButton>();
            assetButton.type0 = type0;
            assetButton.type1 = type1;
            assetButton.assetName = Enum.GetName(enumType.GetType(), type1).ToUpper();
        }
    }
} 
