/*
 * Decodes every received or self-sent pack and dispatches it. The first switch picks a category
 * from packID, then each handler switches on subID and casts the pack to the concrete type its
 * sender builds. Avatar commands go to StOnlineControls, sync packs to MnSync, and spawn, color,
 * stats and name packs to MnLevel.
 */
using UnityEngine;

public static class UsePack
{
    public static void UseBasePack(byte[] data)
    {
        BasePack pack = (BasePack)PackSerializer.Deserialize(data);

        // Unknown pack ids match no case and are ignored.
        switch ((PackID)pack.packID)
        {
            case PackID.SubSyncPack:
                UseSubSycnPacks(pack);
                break;
            case PackID.AvatarFunctions:
                UseAvatarFunctions(pack);
                break;
            case PackID.GameFunctions:
                UseGameFunctions(pack);
                break;
            case PackID.SubSlotPack:
                UseSubSlotPacks(pack);
                break;
        }


    }

    public static void UseSubSycnPacks(BasePack pack)
    {
        switch ((SubSyncPack)pack.subID)
        {
            case SubSyncPack.TimerSync:
                // Each cast must match the type the sender built for this subID, or it throws.
                MnSync.ins.GetTimerSync((FloatPack)pack);
                break;

            case SubSyncPack.PosSync:
                MnSync.ins.GetPosSync((FloatPack)pack);
                break;

            default:
                break;
        }

    }

    public static void UseAvatarFunctions(BasePack pack)
    {
        // Each subID here matches the pack type ClientController builds: FloatPack for continuous
        // inputs and NOS, BytePack for gear, FunctionPack for reset and horn.
        switch ((AvatarFunctions)pack.subID)
        {
            case AvatarFunctions.Dir:
                StOnlineControls.OnlineDir((FloatPack)pack);
                break;

            case AvatarFunctions.Gas:
                StOnlineControls.OnlineGas((FloatPack)pack);
                break;

            case AvatarFunctions.Break:
                StOnlineControls.OnlineBreak((FloatPack)pack);
                break;

            case AvatarFunctions.HandBreak:
                StOnlineControls.OnlineHandBreak((FloatPack)pack);
                break;

            case AvatarFunctions.Gear:
                StOnlineControls.OnlineGear((BytePack)pack);
                break;

            case AvatarFunctions.ResetCar:
                StOnlineControls.OnlineResetCar((FunctionPack)pack);
                break;

            case AvatarFunctions.Horn:
                StOnlineControls.OnlineHorn((FunctionPack)pack);
                break;

            case AvatarFunctions.Nos:
                StOnlineControls.OnlineNOS((FloatPack)pack);
                break;

            default:
                break;
        }
    }

    public static void UseGameFunctions(BasePack pack)
    {
        switch ((GameFunctions)pack.subID)
        {
            // These game function ids are recognized but do nothing on receipt.
            case GameFunctions.LoadedCall:
                break;

            case GameFunctions.ReadyCall:
                break;

            case GameFunctions.AgainCall:
                break;

            case GameFunctions.SprintTime:
                break;

            default:
                break;
        }
    }

    public static void UseSubSlotPacks(BasePack pack)
    {
        switch ((SubSlotPack)pack.subID)
        {
            case SubSlotPack.SpawnPack:

                MnLevel.ins.SpawnAvatar((BytePack)pack);

                break;

            case SubSlotPack.ColorsPack:

                MnLevel.ins.BuildColors((BytePack)pack);

                break;

            case SubSlotPack.StatsPack:

                MnLevel.ins.BuildStats((BytePack)pack);

                break;

            case SubSlotPack.NamePack:

                MnLevel.ins.BuildName((StringPack)pack);

                break;

            // Rank packs are accepted and ignored.
            case SubSlotPack.RankPack:

                break;

            default:
                break;
        }
    }

}
