using System;

/// <summary>
/// Rows of bytes by type0, e.g. the chosen asset id of every type1; missing rows and values read 0.
/// </summary>
[Serializable]
public class ByteTable
{
    public Row[] subTable = new Row[0];

    /// <summary>
    /// The row of type0; missing rows are added.
    /// </summary>
    public Row Get(byte type0)
    {
        for (int i = subTable.Length; i <= type0; i++)
            ArrayExtensions.Set(ref subTable, i, new Row());
        return subTable[type0];
    }

    /// <summary>
    /// Each value of source overwrites this table's; rows grow to fit.
    /// </summary>
    public void Merge(ByteTable source)
    {
        if (source == null)
            return;
        for (int i = 0; i < source.subTable.Length; i++)
            ArrayExtensions.MergeArray(ref Get((byte)i).values, source.subTable[i].values);
    }

    /// <summary>
    /// A copy that shares no array with this table.
    /// </summary>
    public ByteTable DeepClone()
    {
        ByteTable clone = new ByteTable();
        clone.Merge(this);
        return clone;
    }

    [Serializable]
    public class Row
    {
        public byte[] values = new byte[0];

        public byte GetValue(byte i)
        {
            return values.Get(i);
        }

        public void SetValue(byte i, byte v)
        {
            ArrayExtensions.Set(ref values, i, v);
        }
    }
}
