public static class MyMathf
{
    /// <summary>
    /// Maps value from inMin..inMax onto outMin..outMax linearly, unclamped.
    /// </summary>
    public static float Normalize(float inMin, float inMax, float outMin, float outMax, float value)
    {
        return outMin + (value - inMin) * (outMax - outMin) / (inMax - inMin);
    }
}
