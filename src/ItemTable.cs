using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset prefabs by type0 and type1, as set up in the inspector of MnAssets.
/// </summary>
[Serializable]
public class ItemTable
{
    public Type0[] types = new Type0[0];

    public Type0 Get(byte type0)
    {
        return types[type0];
    }

    /// <summary>
    /// Builds every list's id lookup from its items' AssetBase.assetID.
    /// </summary>
    public void BuildIndexReferances()
    {
        foreach (Type0 type0 in types)
        {
            foreach (ItemList list in type0.lists)
            {
                list.indexOfID = new Dictionary<byte, byte>();
                for (int i = 0; i < list.items.Length; i++)
                    list.indexOfID[list.items[i].GetComponent<AssetBase>().assetID] = (byte)i;
            }
        }
    }

    /// <summary>
    /// Sets, for every type0 and type1 that has items, the id of a random one (the bot's car).
    /// </summary>
    public void GetRandomIDTable(ref ByteTable table)
    {
        for (int i = 0; i < types.Length; i++)
        {
            for (int j = 0; j < types[i].lists.Length; j++)
            {
                GameObject[] items = types[i].lists[j].items;
                if (items.Length > 0)
                {
                    GameObject item = items[UnityEngine.Random.Range(0, items.Length)];
                    table.Get((byte)i).SetValue((byte)j, item.GetComponent<AssetBase>().assetID);
                }
            }
        }
    }

    [Serializable]
    public class Type0
    {
        public ItemList[] lists = new ItemList[0];

        public ItemList Get(byte type1)
        {
            return lists[type1];
        }
    }

    [Serializable]
    public class ItemList
    {
        /// <summary>
        /// Prefabs carrying an AssetBase.
        /// </summary>
        public GameObject[] items = new GameObject[0];

        [NonSerialized]
        public Dictionary<byte, byte> indexOfID;

        /// <summary>
        /// The index in items of the asset with this id; 0 when unknown.
        /// </summary>
        public byte GetIndexOfID(byte id)
        {
            byte index;
            indexOfID.TryGetValue(id, out index);
            return index;
        }

        /// <summary>
        /// The prefab of the asset with this id; null when unknown.
        /// </summary>
        public GameObject GetPrefabOfID(byte id)
        {
            byte index;
            return indexOfID.TryGetValue(id, out index) ? items[index] : null;
        }
    }
}
