/*
 * Applies car commands to avatarControllers chosen by network order. The Offline methods drive
 * this device's own slot, StGoogleMulti.myNetworkOrder, and are called after ClientController
 * sends a command. The Online methods take the slot from a received pack's senderOrder, and
 * UsePack calls them when peer packs arrive.
 */
using UnityEngine;

public static class StOnlineControls
{

    // OFFLINE
    public static void OfflineDir(float val)
    {
        // Offline calls do no bounds check. They depend on the slot at myNetworkOrder existing,
        // which is 0 outside a room.
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].Dir(val);
    }

    public static void OfflineGas(float val)
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].Gas(val);
    }

    public static void OfflineBreak(float val)
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].Break(val);
    }

    public static void OfflineHandBreak(float val)
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].HandBreak(val);
    }


    public static void OfflineGear(byte val)
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].Gear(val);
    }

    public static void OfflineResetCar()
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].ResetCar();
    }

    public static void OfflineHorn()
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].Horn();
    }

    public static void OfflineNOS(float val)
    {
        MnLevel.ins.avatarController[StGoogleMulti.myNetworkOrder].NOS(val);
    }

    // ONLINE

    public static bool HasAvatar(int order)
    {
        // Treats the controller collection as an IList to read Count. For example, with two
        // avatars, order 2 fails and order 1 passes if its entry is non-null.
        System.Collections.IList avatars = MnLevel.ins.avatarController;
        return avatars != null && order >= 0 && order < avatars.Count && avatars[order] != null;
    }

    public static void OnlineDir(FloatPack pack)
    {
        // Packs from an unknown sender slot, or with no value, are dropped silently instead of
        // throwing.
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].Dir(pack.data[0]);
    }

    public static void OnlineGas(FloatPack pack)
    {
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].Gas(pack.data[0]);
    }

    public static void OnlineBreak(FloatPack pack)
    {
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].Break(pack.data[0]);
    }

    public static void OnlineHandBreak(FloatPack pack)
    {
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].HandBreak(pack.data[0]);
    }


    public static void OnlineGear(BytePack pack)
    {
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].Gear(pack.data[0]);
    }

    public static void OnlineResetCar(FunctionPack pack)
    {
        // Function packs carry no data, so only the sender slot is checked.
        if (!HasAvatar(pack.senderOrder))
            return;
        MnLevel.ins.avatarController[pack.senderOrder].ResetCar();
    }

    public static void OnlineHorn(FunctionPack pack)
    {
        if (!HasAvatar(pack.senderOrder))
            return;
        MnLevel.ins.avatarController[pack.senderOrder].Horn();
    }

    public static void OnlineNOS(FloatPack pack)
    {
        if (!HasAvatar(pack.senderOrder) || pack.data == null || pack.data.Count < 1)
            return;
        MnLevel.ins.avatarController[pack.senderOrder].NOS(pack.data[0]);
    }

}
