/*
 * Save slot 3 holds a tStats byte (default 5) and a two-byte stats array. It is serialized by
 * field name, and Merge copies in a loaded slot.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Slot3 : ISerializable
{
    public byte tStats = 5;

    public byte[] stats = new byte[2];

    public Slot3() {

    }

    public Slot3(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetByte(info, ref tStats, "tStats");

        GetValue.MyGetObject<byte[]>(info, ref stats, "stats");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("tStats", tStats);

        info.AddValue("stats", stats);
        
    }

    public void Merge(Slot3 source)
    {

        if (source != null)
        {
            tStats = source.tStats;

            // The array goes through ArrayExtensions.MergeArray instead of a plain assignment.
            ArrayExtensions.MergeArray(ref stats, source.stats);
        }
    }
}
