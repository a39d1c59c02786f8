/*
 * Save slot 6 stores a MetalColor per body type in an array that starts empty. SetColor writes one
 * entry and saves the slot immediately.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Slot6 : ISerializable
{
    public MetalColor[] colors = new MetalColor[0];

    public Slot6() { }

    public Slot6(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject<MetalColor[]>(info, ref colors, "colors");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {

        info.AddValue("colors", colors);
    }

    public void Merge(Slot6 source)
    {

        if (source != null)
        {
            ArrayExtensions.MergeArray(ref colors, source.colors);
        }
    }

    public void SetColor(byte bodyType, MetalColor metalColor)
    {
        MnDebug.ins.Log("SetColor");
        // A clone is stored, so later changes to the caller's MetalColor do not alter the saved
        // entry. bodyType is the array index.
        ArrayExtensions.Set(ref colors, bodyType, metalColor.Clone());

        StSaveLoad.Save(6, false);
    }
}
