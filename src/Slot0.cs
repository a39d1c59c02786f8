/*
 * Player progress for save slot 0: level, experience, two credit counters and an ad setting. It is
 * serialized by field name through ISerializable. Merge copies a loaded slot into this one and
 * refreshes the UI.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Slot0 : ISerializable
{

    public byte lvl = 1;

    public int exp;

    /// <summary>
    /// Two credit balances with starting values 2000 and 100.
    /// </summary>
    public int[] credits = new int[2]{2000, 100};

    

    public AdType ad;

    public Slot0() { }

    public Slot0(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetByte(info, ref lvl, "lvl");

        GetValue.MyGetInt(info, ref exp, "exp");

        // The ad value is stored as a byte and cast back to AdType when read.
        byte tAd = 0;
        GetValue.MyGetByte(info, ref tAd, "ad");
        ad = (AdType)tAd;

        GetValue.MyGetObject<int[]>(info, ref credits, "credits");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("lvl", lvl);

        info.AddValue("exp", exp);

        info.AddValue("ad", (byte)ad);

        info.AddValue("credits", credits);
    }

    public void Merge(Slot0 source)
    {

        if (source != null)
        {
            lvl = source.lvl;

            exp = source.exp;

            ad = source.ad;

            ArrayExtensions.MergeArray(ref credits, source.credits);
        }

        // The UI refresh runs even when source is null.
        StUpdateUI.UpdateUI();
    }

}
