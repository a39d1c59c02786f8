/*
 * Save slot 5 wraps one ByteTable named idTable. It is serialized by field name, and Merge merges
 * a loaded table into the existing one.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[Serializable]
public class Slot5 : ISerializable
{

    public ByteTable idTable = new ByteTable();

    public Slot5() { }

    public Slot5(SerializationInfo info, StreamingContext context)
    {

        GetValue.MyGetObject<ByteTable>(info, ref idTable, "idTable");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {

        info.AddValue("idTable", idTable);
    }

    public void Merge(Slot5 source)
    {

        if (source != null)
        {

            idTable.Merge(source.idTable);
        }
    }

}
