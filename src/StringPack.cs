/// <summary>
/// A pack carrying one string, written length-prefixed by PackSerializer.
/// </summary>
public class StringPack : BasePack
{
    public string data = string.Empty;
}
