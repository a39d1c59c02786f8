using System;
using UnityEngine;

/// <summary>
/// Keeps the save slots in PlayerPrefs, each as Base64 of its serialized bytes under "slot" + number.
/// </summary>
public static class StSaveLoad
{
    /// <summary>
    /// The order SaveType.Local_All loads in: the garage first, since Slot1's merge checks it.
    /// </summary>
    static readonly byte[] allSlots = { 5, 0, 1, 3, 6 };

    public static void Save(Slot slot, bool isNow)
    {
        Save((byte)slot, isNow);
    }

    /// <summary>
    /// isNow also writes PlayerPrefs to storage at once; otherwise MnApplication does at quit.
    /// </summary>
    public static void Save(byte slot, bool isNow)
    {
        if (slot == (byte)SaveType.Local_All)
        {
            foreach (byte s in allSlots)
                Write(s);
        }
        else
        {
            Write(slot);
        }
        if (isNow)
            PlayerPrefs.Save();
    }

    public static void Load(Slot slot, bool isNow)
    {
        Load((byte)slot, isNow);
    }

    /// <summary>
    /// Always merges, with null when nothing is saved, so each slot runs its after-load work.
    /// </summary>
    public static void Load(byte slot, bool isNow)
    {
        if (slot == (byte)SaveType.Local_All)
        {
            foreach (byte s in allSlots)
                Load(s, isNow);
            return;
        }
        string text = PlayerPrefs.GetString("slot" + slot);
        object saved = string.IsNullOrEmpty(text) ? null : StSerializer.DeserializeObj(Convert.FromBase64String(text));
        switch (slot)
        {
            case 0: StPlayer.slot0.Merge((Slot0)saved); break;
            case 1: StPlayer.slot1.Merge((Slot1)saved); break;
            case 3: StPlayer.slot3.Merge((Slot3)saved); break;
            case 5: MnPlayer.ins.slot5.Merge((Slot5)saved); break;
            case 6: MnPlayer.ins.slot6.Merge((Slot6)saved); break;
        }
    }

    static void Write(byte slot)
    {
        object data = null;
        switch (slot)
        {
            case 0: data = StPlayer.slot0; break;
            case 1: data = StPlayer.slot1; break;
            case 3: data = StPlayer.slot3; break;
            case 5: data = MnPlayer.ins.slot5; break;
            case 6: data = MnPlayer.ins.slot6; break;
        }
        PlayerPrefs.SetString("slot" + slot, Convert.ToBase64String(StSerializer.SerializeObj(data)));
    }
}
