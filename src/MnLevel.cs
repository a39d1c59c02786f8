/*
 * Spawns the racers' cars and builds them from packets. For each racer order, three packs with
 * packID 200 are made: subID 0 carries the part id table, 1 the colors and 2 the stats. They go to
 * every player when online, or only to this client when offline. The handlers SpawnAvatar,
 * BuildColors, BuildStats and BuildName index avatarObject by the pack's senderOrder, so
 * SpawnAvatar must run for an order before the others.
 */
using UnityEngine;
using System.Linq;
using StructExtensions;

public class MnLevel : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	public static MnLevel ins { get; private set; }
	/// <summary>
	/// Keeps the first instance as ins. Any later copy destroys its whole GameObject.
	/// </summary>
	void Awake() {
		if (ins) Destroy(this.gameObject); else ins = this;
	}
	

    public bool spawnBot;
    public GameObject pivotCam;
    public Transform[] spawnPoint;
    public GameObject[] avatarObject;
    public AvatarController[] avatarController;



	public void SpawnAvatars(bool isOnline){
		if(isOnline){
			SpawnAvatarCall(StGoogleMulti.myNetworkOrder,true);
		} else {
			// Offline, the player is order 0 unless a bot is wanted. In that case the player gets
			// a random spawn point, for example 0 to 3 for four points, and every other order
			// becomes a bot.
			StGoogleMulti.myNetworkOrder = 0;
			if(spawnBot){
				StGoogleMulti.myNetworkOrder = (byte)Random.Range(0,spawnPoint.Length);
				// The bot data is refreshed before the loop because every order except the
				// player's serializes botSlot5 and botSlot6.
				MnPlayer.ins.RefreshBot();
			}
			for(byte i=0;i<spawnPoint.Length;i++){
				SpawnAvatarCall(i,false);
			}
		}
	}
	private BytePack GetSpawnPack(byte netOrder){
		BytePack spawnPack = new BytePack();
		spawnPack.packID = 200;
		spawnPack.subID = 0;
		spawnPack.senderOrder = netOrder;
		if (netOrder == StGoogleMulti.myNetworkOrder){
			spawnPack.data = StSerializer.SerializeObj(MnPlayer.ins.slot5).ToList();
		}else{
			spawnPack.data = StSerializer.SerializeObj(MnPlayer.ins.botSlot5).ToList();
		}
		return spawnPack;
	}
	private BytePack GetColorsPack(byte netOrder){
		BytePack colorPack = new BytePack();
		colorPack.packID = 200;
		colorPack.subID = 1;
		colorPack.senderOrder = netOrder;
		if (netOrder == StGoogleMulti.myNetworkOrder){
			colorPack.data = StSerializer.SerializeObj(MnPlayer.ins.slot6).ToList();
		}else{
			colorPack.data = StSerializer.SerializeObj(MnPlayer.ins.botSlot6).ToList();
		}
		return colorPack;
	}
	private BytePack GetStatsPack(byte netOrder){
		BytePack statsPack = new BytePack();
		statsPack.packID = 200;
		statsPack.subID = 2;
		statsPack.senderOrder = netOrder;
		// Cloning keeps the saved stat points unchanged while the equipped parts' bonuses are
		// summed in. This pack carries the local player's totals whatever netOrder is.
		byte[] totalStats = (byte[])StPlayer.slot3.stats.Clone();
		ArrayExtensionsH.SumArray(ref totalStats, StPlayerAsset.GetTotalStats());
		statsPack.data = totalStats.ToList();
		return statsPack;
	}

	public void SpawnAvatarCall(byte netOrder, bool isOnline){
		if (isOnline){
            // Sent in the order 0, 1, 2, so the spawn pack that creates the car goes out before
            // the two packs that configure it.
            SendPack.SendMessageToAll(PackSerializer.Serialize(GetSpawnPack(netOrder)), true); // 0
            SendPack.SendMessageToAll(PackSerializer.Serialize(GetColorsPack(netOrder)), true); // 1
            SendPack.SendMessageToAll(PackSerializer.Serialize(GetStatsPack(netOrder)), true); // 2
		} else {
            SendPack.SendMessageToMe(PackSerializer.Serialize(GetSpawnPack(netOrder))); // 0
            SendPack.SendMessageToMe(PackSerializer.Serialize(GetColorsPack(netOrder))); // 1
            SendPack.SendMessageToMe(PackSerializer.Serialize(GetStatsPack(netOrder))); // 2
		}

	}
	
	public void SpawnAvatar(BytePack pack){
		// senderOrder selects the spawn point and the slots in avatarObject and avatarController,
		// so it must be below the length of all three arrays.
		Transform spawn = ins.spawnPoint[pack.senderOrder];
		avatarObject[pack.senderOrder] = (GameObject)Instantiate(MnAssets.ins.carBase, spawn.position, spawn.rotation);
		avatarController[pack.senderOrder] = avatarObject[pack.senderOrder].GetComponent<AvatarController>();
		avatarController[pack.senderOrder].order = pack.senderOrder;
		CustomBuilder customBuilder = avatarObject[pack.senderOrder].GetComponentInChildren<CustomBuilder>();

		// The spawn pack holds a serialized Slot5, whose id table decides which parts
		// CustomBuilder builds.
		Slot5 slot5 = (Slot5)(StSerializer.DeserializeObj(pack.data.ToArray()));
		customBuilder.idTable = slot5.idTable;
		customBuilder.BuildAll();
		bool isMine = (pack.senderOrder==StGoogleMulti.myNetworkOrder);
		avatarController[pack.senderOrder].isMine = isMine;
		// Only the local car receives the camera pivot, placed at the car's origin.
		if (isMine){
			ins.pivotCam.transform.parent = avatarObject[pack.senderOrder].transform;
			ins.pivotCam.transform.localPosition = Vector3.zero;
		}

		// Offline, BotControl drives every car except the player's. Online, the component is left
		// unchanged.
		if (!MnGame.ins.isOnlineRace) {
			avatarObject[pack.senderOrder].GetComponent<BotControl>().enabled = !isMine;
		}
	}

    public void BuildColors(BytePack pack){
		// Needs the car created by SpawnAvatar for this senderOrder. The serialized Slot6 colors
		// replace the car's colors before they are rebuilt.
		CustomBuilder customBuilder = avatarObject[pack.senderOrder].GetComponentInChildren<CustomBuilder>();
		Slot6 slot6 = (Slot6)(StSerializer.DeserializeObj(pack.data.ToArray()));
		customBuilder.colors = slot6.colors;
		customBuilder.BuildAllColors();
	}

    public void BuildStats(BytePack pack){
		CustomBuilder customBuilder = avatarObject[pack.senderOrder].GetComponentInChildren<CustomBuilder>();
		customBuilder.BuildStats(pack.data.ToArray());
	}


    public void BuildName(StringPack pack) {
		CustomBuilder customBuilder = avatarObject[pack.senderOrder].GetComponentInChildren<CustomBuilder>();
		customBuilder.BuildName(pack.data);
    }
}
