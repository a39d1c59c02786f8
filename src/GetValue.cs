/*
 * Each MyGet method copies a named entry into the caller's field only when Has finds that name,
 * because SerializationInfo's getters throw on a name it does not hold.
 */
using System.Runtime.Serialization;

/// <summary>
/// Reads for the slots' deserializing constructors: a name the save lacks leaves the field as it is.
/// </summary>
public static class GetValue
{
    public static void MyGetByte(SerializationInfo info, ref byte field, string name)
    {
        if (Has(info, name))
            field = info.GetByte(name);
    }

    public static void MyGetInt(SerializationInfo info, ref int field, string name)
    {
        if (Has(info, name))
            field = info.GetInt32(name);
    }

    public static void MyGetLong(SerializationInfo info, ref long field, string name)
    {
        if (Has(info, name))
            field = info.GetInt64(name);
    }

    public static void MyGetObject<T>(SerializationInfo info, ref T field, string name)
    {
        // GetValue returns the stored object for that name, and the cast to T throws if it is some
        // other type.
        if (Has(info, name))
            field = (T)info.GetValue(name, typeof(T));
    }

    /// <summary>
    /// Scans the entries one by one, so every read costs the number of entries; names must match
    /// exactly.
    /// </summary>
    static bool Has(SerializationInfo info, string name)
    {
        foreach (SerializationEntry entry in info)
        {
            if (entry.Name == name)
                return true;
        }
        return false;
    }
}
