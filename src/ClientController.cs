/*
 * Turns local keyboard, gyro and UI input into car commands for the player's own avatar, and in an
 * online race also sends each command to the other players. Update polls keys each frame, and in
 * drift mode it steers from the gyro's x acceleration. FixedUpdate burns NOS while the button is
 * held. Every public command method follows one pattern: if online, build a pack stamped with
 * StGoogleMulti.myNetworkOrder and send it, then apply it locally through StOnlineControls, which
 * targets the same order slot.
 */
using UnityEngine;

public class ClientController : MonoBehaviour {

    void Start()
    {
        // Fills the NOS tank at the start of each session. SpendNOS counts it down.
        StPlayer.nos = 100f;
    }

    /// <summary>
    /// Last steering value sent over the network. Dir compares new values against it to skip small
    /// changes.
    /// </summary>
    float lastDir;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.W))
        {
            Gas(1f);
        }
        if(Input.GetKeyDown(KeyCode.S))
        {
            Gas(-1f);
        }
        else if(Input.GetKeyUp(KeyCode.W)||Input.GetKeyUp(KeyCode.S))
        {
            Gas(0f);
        }

        if(Input.GetKeyDown(KeyCode.R))
        {
            ResetCar();
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            HandBreak(1f);
        }
        else if(Input.GetKeyUp(KeyCode.Space))
        {
            HandBreak(0f);
        }

        // In drift mode the car steers itself every frame from device tilt. The x acceleration is
        // clamped to [-1, 1], so for example 1.4 becomes 1.
        if (MnRace.ins.raceMode == RaceMode.Drift)
        {
            Dir(Mathf.Clamp(MnGyro.ins.curAc.x * 1f, -1f, 1f));
        }
        
    }

    void FixedUpdate ()
    {
        SpendNOS();
    }

    /// <summary>
    /// NOS strength requested by the button. It drives the drain rate in SpendNOS and is zeroed
    /// when the tank runs dry.
    /// </summary>
    float curNos;

    void SpendNOS()
    {
        // Drains curNos * deltaTime * 20 per physics step. For example, at curNos 1 with a 0.02 s
        // step, 0.4 is used per step, so a full tank of 100 lasts 250 steps. When the tank drops
        // below zero it is clamped to 0 and NOS is switched off, both locally and for peers.
        if (StPlayer.nos > 0f)
        {
            StPlayer.nos -= curNos * Time.deltaTime * 20f;
            if (StPlayer.nos < 0f)
            {
                StPlayer.nos = 0f;
                curNos = 0f;
                NOS(0f);
            }
        }
    }

    public void DirWheel(float val)
    {
        // The wheel value is negated and passed with the bounds -480..480 and -1..1 before it is
        // used as steering.
        float normVal = MyMathf.Normalize(-480f, 480f, -1f, 1f, -val);
        Dir(normVal);
    }

    public void NOSButton(float val)
    {
        // Presses are ignored once the tank is empty. The value is also saved in curNos so
        // SpendNOS knows how fast to drain.
        if(StPlayer.nos>0f)
        {
            curNos = val;
            NOS(curNos);
        }
    }

    public void Dir(float val)
    {
        if (MnGame.ins.isOnlineRace)
        {

            // Steering is sent only when it moves more than 0.1 from the last sent value. For
            // example, going from 0.3 to 0.35 is not sent, but it is still applied locally below.
            // lastDir only changes when a pack is sent.
            if (Mathf.Abs(lastDir - val) > 0.1f)
            {
                lastDir = val;
                FloatPack pack = new FloatPack();
                pack.packID = (byte)PackID.AvatarFunctions;
                pack.subID = (byte)AvatarFunctions.Dir;
                pack.senderOrder = StGoogleMulti.myNetworkOrder;
                pack.data.Add(val);
                // Sent unreliably, since a newer steering value soon replaces a lost one.
                SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);
            }

            
        }

        // Runs both offline and online, so the local car always responds immediately.
        StOnlineControls.OfflineDir(val);
    }

    public void Gas(float val)
    {
        if (MnGame.ins.isOnlineRace)
        {

            FloatPack pack = new FloatPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.Gas;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            pack.data.Add(val);
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);
        }

        StOnlineControls.OfflineGas(val);
    }

    public void Break(float val)
    {
        if (MnGame.ins.isOnlineRace)
        {
            FloatPack pack = new FloatPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.Break;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            pack.data.Add(val);
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);
        }

        StOnlineControls.OfflineBreak(val);
    }

    public void HandBreak(float val)
    {
        if (MnGame.ins.isOnlineRace)
        {
            FloatPack pack = new FloatPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.HandBreak;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            pack.data.Add(val);
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);
        }

        StOnlineControls.OfflineHandBreak(val);
    }

    public void ManuelGear(int val)
    {
        if (MnGame.ins.isOnlineRace)
        {
            BytePack pack = new BytePack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.Gear;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            // The int gear is cast to a byte, so only values 0 to 255 survive intact.
            pack.data.Add((byte)val);
            // Gear changes are sent reliably, unlike the continuous inputs. A dropped gear pack
            // would leave the peer's car in the wrong gear.
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), true);
        }

        StOnlineControls.OfflineGear((byte)val);
    }

    public void ResetCar()
    {
        if (MnGame.ins.isOnlineRace)
        {
            FunctionPack pack = new FunctionPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.ResetCar;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            // Reset carries no data and is sent reliably.
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), true);
        }

        StOnlineControls.OfflineResetCar();

        // Recalibrates the gyro after a reset so drift steering starts from the current tilt.
        MnGyro.ins.ResetAxes(false);
    }

    public void Horn()
    {
        if (MnGame.ins.isOnlineRace)
        {
            FunctionPack pack = new FunctionPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.Horn;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);
        }

        StOnlineControls.OfflineHorn();
    }

    /// <summary>
    /// Private. It is reached only through NOSButton and SpendNOS, which keep it in step with the
    /// tank level.
    /// </summary>
    void NOS(float val)
    {
        if (MnGame.ins.isOnlineRace)
        {

            FloatPack pack = new FloatPack();
            pack.packID = (byte)PackID.AvatarFunctions;
            pack.subID = (byte)AvatarFunctions.Nos;
            pack.senderOrder = StGoogleMulti.myNetworkOrder;
            pack.data.Add(val);
            SendPack.SendMessageToOthers(PackSerializer.Serialize(pack), false);

        }

        StOnlineControls.OfflineNOS(val);
    }

}
