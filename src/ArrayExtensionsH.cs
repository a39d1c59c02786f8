using System;

public static class ArrayExtensionsH
{
    /// <summary>
    /// Adds b into a element by element; a grows to b's length.
    /// </summary>
    public static void SumArray(ref byte[] a, byte[] b)
    {
        if (b == null)
            return;
        if (a == null)
            a = new byte[b.Length];
        else if (a.Length < b.Length)
            Array.Resize(ref a, b.Length);
        for (int i = 0; i < b.Length; i++)
            a[i] = (byte)(a[i] + b[i]);
    }
}
