/*
 * A pack of byte values; PackSerializer writes their count, then the bytes.
 */
using System.Collections.Generic;

public class BytePack : BasePack
{
    public List<byte> data = new List<byte>();
}
