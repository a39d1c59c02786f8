/// <summary>
/// An asset that adds percent stat bonuses, indexed by StatType.
/// </summary>
public class AssetMecanic : AssetBase
{
    public byte[] bonusStats;
}
