/*
 * Serialize and Deserialize mirror each other step by step, so any change to the order or width of
 * a written field must be made on both sides. On write, the pack's runtime class picks the kind
 * byte; on read, the kind byte picks the class to create. A kind byte other than 1 to 3 reads back
 * as a FunctionPack with no payload.
 */
using System.IO;

/// <summary>
/// Packs as bytes: a kind byte (0 function, 1 byte, 2 float, 3 string), packID, subID,
/// senderOrder, then the values (a count and the items, or the string).
/// </summary>
public static class PackSerializer
{
    public static byte[] Serialize(BasePack pack)
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        // Kind 0 covers FunctionPack and any other BasePack subclass, none of which get a payload.
        byte kind = 0;
        if (pack is BytePack)
            kind = 1;
        else if (pack is FloatPack)
            kind = 2;
        else if (pack is StringPack)
            kind = 3;
        writer.Write(kind);
        writer.Write(pack.packID);
        writer.Write(pack.subID);
        writer.Write(pack.senderOrder);
        if (pack is BytePack bytePack)
        {
            // The Int32 count tells Deserialize exactly how many bytes to read back.
            writer.Write(bytePack.data.Count);
            writer.Write(bytePack.data.ToArray());
        }
        else if (pack is FloatPack floatPack)
        {
            writer.Write(floatPack.data.Count);
            foreach (float value in floatPack.data)
                writer.Write(value);
        }
        else if (pack is StringPack stringPack)
        {
            // BinaryWriter puts the string's UTF-8 byte length in front of it.
            writer.Write(stringPack.data);
        }
        writer.Flush();
        return stream.ToArray();
    }

    public static BasePack Deserialize(byte[] data)
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(data));
        BasePack pack;
        switch (reader.ReadByte())
        {
            case 1: pack = new BytePack(); break;
            case 2: pack = new FloatPack(); break;
            case 3: pack = new StringPack(); break;
            default: pack = new FunctionPack(); break;
        }
        pack.packID = reader.ReadByte();
        pack.subID = reader.ReadByte();
        pack.senderOrder = reader.ReadByte();
        if (pack is BytePack bytePack)
        {
            // The inner ReadInt32 runs first, so the count is read before the bytes it describes.
            bytePack.data.AddRange(reader.ReadBytes(reader.ReadInt32()));
        }
        else if (pack is FloatPack floatPack)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                floatPack.data.Add(reader.ReadSingle());
        }
        else if (pack is StringPack stringPack)
        {
            stringPack.data = reader.ReadString();
        }
        return pack;
    }
}
