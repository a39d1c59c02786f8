using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Object graphs to bytes and back with BinaryFormatter, so the slots' ISerializable code runs.
/// </summary>
public static class StSerializer
{
    public static byte[] SerializeObj(object obj)
    {
        MemoryStream stream = new MemoryStream();
        new BinaryFormatter().Serialize(stream, obj);
        return stream.ToArray();
    }

    public static object DeserializeObj(byte[] data)
    {
        return new BinaryFormatter().Deserialize(new MemoryStream(data));
    }
}
