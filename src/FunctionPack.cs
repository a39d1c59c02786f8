/// <summary>
/// A pack that carries no values, only the call itself.
/// </summary>
public class FunctionPack : BasePack
{
}
