/// <summary>
/// A network message: packID picks the handler group, subID the action, senderOrder the car.
/// </summary>
public class BasePack
{
    public byte packID;
    public byte subID;
    public byte senderOrder;
}
