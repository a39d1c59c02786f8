/*
 * Lazily found singleton holding the player's part ids and colors, plus separate bot copies that
 * RefreshBot randomizes.
 */
using UnityEngine;
using System;
using StructExtensions;
public class MnPlayer : MonoBehaviour {

	// Singleton instance pattern (local : read-only public)
	static MnPlayer _ins;
	public static MnPlayer ins {
		get {
			if (_ins == null) _ins = GameObject.FindObjectOfType<MnPlayer>();
			return _ins;
		}
	}
		

    public Slot5 slot5 = new Slot5();
    public Slot6 slot6 = new Slot6();

    // Bot Data
    public Slot5 botSlot5 = new Slot5();
    public Slot6 botSlot6 = new Slot6();
	int botCounter; 



	/// <summary>
	/// botCounter is 0 on every entry, so it is set to 1 and then decremented back to 0, and each
	/// call re-randomizes. An empty color array is first sized to the BodyType count.
	/// </summary>
	public void RefreshBot(){
		if(botCounter==0){
			MnAssets.ins.itemTable.GetRandomIDTable(ref MnPlayer.ins.botSlot5.idTable);
			// randomize colors
	        if(botSlot6.colors.Length==0) ArrayExtensions.Set(ref botSlot6.colors, Enum.GetValues(typeof(BodyType)).Length, null);
			for(byte i=0; i<botSlot6.colors.Length; i++){
				if(botSlot6.colors[i]==null) botSlot6.colors[i] = new MetalColor();
				botSlot6.colors[i].Randomize();	
			}
			botCounter = 1;
		}
		botCounter--;
	}

}
