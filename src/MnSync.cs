/*
 * Sends and receives race sync packs with packID 0. SubID 0 carries the warm-up counter, and subID
 * 1 carries a car's predicted z position and z speed. Each sender reschedules itself with Invoke
 * while its condition holds and cancels otherwise.
 */
using UnityEngine;

public class MnSync : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	public static MnSync ins { get; private set; }
	void Awake() {
		if (ins) Destroy(this.gameObject); else ins = this;
	}

    /// <summary>
    /// Reused for every position send. Start gives it the two data slots that SendPosSync
    /// overwrites.
    /// </summary>
    private static FloatPack syncPack;
    

	void Start () {
        syncPack = new FloatPack();
        syncPack.packID = 0;
        syncPack.subID = 1;
        syncPack.data.Add(0f);
        syncPack.data.Add(0f);
    }

    public void SendTimerSync() {
        if (MnRace.ins.timerType == TimerType.StartTimer){
            FloatPack syncCounterPack = new FloatPack();
            syncCounterPack.packID = 0;
            syncCounterPack.subID = 0;
            syncCounterPack.data.Add(MnRace.ins.counter);
            SendPack.SendMessageToOthers(PackSerializer.Serialize(syncCounterPack),false);
            Invoke("SendTimerSync",0.2f);
        } else{
            CancelInvoke("SendTimerSync");
        }
    }

    public void GetTimerSync(FloatPack pack) {
        // Keeping the lower counter makes every client follow whichever client is furthest through
        // the warm-up.
        if (MnRace.ins.timerType == TimerType.StartTimer && MnRace.ins.counter > pack.data[0]){
            MnRace.ins.counter = pack.data[0];
        }
    }

    public void SendPosSync() {
        if (MnRace.ins.isRacing){
            syncPack.senderOrder = StGoogleMulti.myNetworkOrder;
            // The position is projected 0.15 s ahead along z, so z = 100 at speed 20 sends 103.
            syncPack.data[0] = ( MnLevel.ins.avatarObject[syncPack.senderOrder].transform.position.z + (MnLevel.ins.avatarObject[syncPack.senderOrder].rigidbody.velocity.z*.15f) );
            syncPack.data[1] = MnLevel.ins.avatarObject[syncPack.senderOrder].rigidbody.velocity.z;
            SendPack.SendMessageToOthers(PackSerializer.Serialize(syncPack), false);
            Invoke("SendPosSync", 0.75f);
        } else{
            CancelInvoke("SendPosSync");
        }
    }
    
    public void GetPosSync(FloatPack pack) {
        // Packs from orders that have no spawned avatar are dropped.
        if (!StOnlineControls.HasAvatar(pack.senderOrder)) return;
        MnLevel.ins.avatarObject[pack.senderOrder].GetComponent<TransformSync>().Sync(pack);
    } 

}
