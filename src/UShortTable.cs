using System;

/// <summary>
/// Rental minutes by type0, type1 and asset id; 65000 means owned, missing values read 0.
/// </summary>
[Serializable]
public class UShortTable
{
    const ushort Owned = 65000;

    public Type0[] subTable = new Type0[0];

    /// <summary>
    /// The rows of type0; missing ones are added.
    /// </summary>
    public Type0 Get(byte type0)
    {
        for (int i = subTable.Length; i <= type0; i++)
            ArrayExtensions.Set(ref subTable, i, new Type0());
        return subTable[type0];
    }

    /// <summary>
    /// Each value of source overwrites this table's; rows grow to fit.
    /// </summary>
    public void Merge(UShortTable source)
    {
        if (source == null)
            return;
        for (int i = 0; i < source.subTable.Length; i++)
        {
            Row[] rows = source.subTable[i].subTable;
            for (int j = 0; j < rows.Length; j++)
                ArrayExtensions.MergeArray(ref Get((byte)i).Get((byte)j).values, rows[j].values);
        }
    }

    /// <summary>
    /// Adds minutes (negative counts down) to every timer, kept within 0 and Owned - 1; with
    /// keepOwned an owned value stays as it is.
    /// </summary>
    public void AddToAllValues(int minutes, bool keepOwned)
    {
        foreach (Type0 type0 in subTable)
        {
            foreach (Row row in type0.subTable)
            {
                for (int i = 0; i < row.values.Length; i++)
                {
                    if (keepOwned && row.values[i] == Owned)
                        continue;
                    row.values[i] = (ushort)Math.Clamp(row.values[i] + minutes, 0, Owned - 1);
                }
            }
        }
    }

    [Serializable]
    public class Type0
    {
        public Row[] subTable = new Row[0];

        /// <summary>
        /// The row of type1; missing ones are added.
        /// </summary>
        public Row Get(byte type1)
        {
            for (int i = subTable.Length; i <= type1; i++)
                ArrayExtensions.Set(ref subTable, i, new Row());
            return subTable[type1];
        }
    }

    [Serializable]
    public class Row
    {
        public ushort[] values = new ushort[0];

        public ushort GetValue(byte id)
        {
            return values.Get(id);
        }

        public void SetValue(byte id, ushort v)
        {
            ArrayExtensions.Set(ref values, id, v);
        }
    }
}
