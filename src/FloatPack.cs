/*
 * A pack of float values; PackSerializer writes their count, then each float.
 */
using System.Collections.Generic;

public class FloatPack : BasePack
{
    public List<float> data = new List<float>();
}
