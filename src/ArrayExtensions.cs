using System;

/// <summary>
/// Array helpers for saved data: indices past the end grow the array, reads past it give default.
/// </summary>
public static class ArrayExtensions
{
    /// <summary>
    /// Sets a[i]; a null array is created and a short one grows to i + 1.
    /// </summary>
    public static void Set<T>(ref T[] a, int i, T v)
    {
        if (a == null)
            a = new T[i + 1];
        else if (a.Length <= i)
            Array.Resize(ref a, i + 1);
        a[i] = v;
    }

    /// <summary>
    /// Each source value overwrites the target's, so values an older save lacks keep the defaults.
    /// </summary>
    public static void MergeArray<T>(ref T[] target, T[] source)
    {
        if (source == null)
            return;
        for (int i = 0; i < source.Length; i++)
            Set(ref target, i, source[i]);
    }

    /// <summary>
    /// a[i], or default(T) for a null array or an index out of range.
    /// </summary>
    public static T Get<T>(this T[] a, int i)
    {
        if (a == null || i < 0 || i >= a.Length)
            return default(T);
        return a[i];
    }
}
