using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Object graphs to bytes and back with BinaryFormatter, so the slots' ISerializable code runs.
/// Slot bytes also come from a room's opponent, so reading builds only the game's and the
/// engine's own types.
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
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new GameTypes();
        return formatter.Deserialize(new MemoryStream(data));
    }

    class GameTypes : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || (type.Assembly != typeof(StSerializer).Assembly && type.Assembly != typeof(UnityEngine.Color).Assembly))
                throw new SerializationException("Not a game type: " + typeName);
            return type;
        }
    }
}
