/*
 * Reads and writes the equipped part ids in MnPlayer's slot5 table, indexed by two type bytes.
 * CheckRentTimesOfSelecteds and GetTotalStats both walk every (type0, type1) entry of that table
 * and look up the matching prefab in MnAssets.
 */
using UnityEngine;

public static class StPlayerAsset {


    public static byte[] totalStats;

    public static void SetAssetID (byte type0, byte type1, byte id) {
        MnPlayer.ins.slot5.idTable.Get(type0).SetValue(type1, id);
    }

    public static byte GetAssetID (byte type0, byte type1) {
        return MnPlayer.ins.slot5.idTable.Get(type0).GetValue(type1);
    }

    public static void CheckRentTimesOfSelecteds () {

        MnDebug.ins.Log("CheckRentTimesOfSelecteds");
        for (byte i = 0; i < MnPlayer.ins.slot5.idTable.subTable.Length; i++) {
            for (byte j = 0; j < MnPlayer.ins.slot5.idTable.Get(i).values.Length; j++) {
                MnDebug.ins.Log("Check t0:" + i + "-t1:" + j);
                byte selected = MnPlayer.ins.slot5.idTable.Get(i).GetValue(j);
                // When the rent entry for the equipped id is zero, the slot resets to id 0 if the
                // prefab has no AssetBase or has a nonzero price. Free parts stay equipped.
                if (StPlayer.slot1.rTable.Get(i).Get(j).GetValue(selected) == 0) {
                    AssetBase assetBase = MnAssets.ins.itemTable.Get(i).Get(j).GetPrefabOfID(selected).GetComponent<AssetBase>();
                    if (assetBase != null) {
                        if (assetBase.price != 0) {
                            MnDebug.ins.Log("Time Up: Type0: " + i + "Type1: " + j);
                            MnPlayer.ins.slot5.idTable.Get(i).SetValue(j, (byte)0);
                        }
                    } else {
                        MnDebug.ins.Log("UnAvaible: Type0: " + i + "Type1: " + j);
                        MnPlayer.ins.slot5.idTable.Get(i).SetValue(j, (byte)0);
                    }
                }
            }
        }
	    StSaveLoad.Save(Slot.Garage, false);
    }
        
    public static byte[] GetTotalStats () {
        // Holds one counter per StatType. Each equipped part with an AssetMecanic adds its
        // bonusStats, and the sum is also cached in totalStats.
        byte[] stats = new byte[System.Enum.GetValues(typeof(StatType)).Length];
        for (byte i = 0; i < MnPlayer.ins.slot5.idTable.subTable.Length; i++) {
            for (byte j = 0; j < MnPlayer.ins.slot5.idTable.Get(i).values.Length; j++) {
                byte loadedID = MnPlayer.ins.slot5.idTable.Get(i).GetValue(j);
                AssetMecanic assetMecanic = MnAssets.ins.itemTable.Get(i).Get(j).GetPrefabOfID(loadedID).GetComponent<AssetMecanic>();
                if (assetMecanic) {
                    ArrayExtensionsH.SumArray(ref stats, assetMecanic.bonusStats);
                }
            }
        }
        totalStats = stats;
        return stats;
    }
}
