/*
 * Static store of the player's saved slots, together with the rules for credits and experience.
 * Each change is saved and broadcast through Messenger so that labels refresh. An amount of zero
 * only rebroadcasts without saving.
 */
using UnityEngine;
using StructExtensions;

public static class StPlayer {

    public static int baseExp = 50;
    public static Slot0 slot0 = new Slot0();
    public static Slot1 slot1 = new Slot1();
    public static Slot3 slot3 = new Slot3();
    public static float nos = 100;


    /// <summary>
    /// Loads all five slots only when isNow is true, and returns whether it did.
    /// </summary>
    public static bool LoadAll(bool isNow) {
        if (isNow){
            MnDebug.ins.Log("LoadAll");
            StSaveLoad.Load(Slot.Garage, false);
            StSaveLoad.Load(Slot.Data, false);
            StSaveLoad.Load(Slot.Unlocks, false);
            StSaveLoad.Load(Slot.Stats, false);
            StSaveLoad.Load(Slot.Colors, false);
            return true;
        } else {
            return false;
        }
    }	

	public static int GetCredits(CreditType type){
		return slot0.credits.Get((int)type);
	}

	private static long lastLoad;
	public static bool AddCredits(CreditType type, int credits){
		bool allLoaded = true;
		int newCredits = GetCredits(type);
		if(allLoaded){
			// A charge that would take the balance below zero shows a popup and returns false with
			// nothing changed. For example, a balance of 800 with -1000 fails.
			if(credits<0 && newCredits + credits < 0){
				MnPopup.ins.Show("You Don't Have Enough Credits..",null);
				return false;
			}else{
				newCredits += credits;
				ArrayExtensions.Set(ref slot0.credits, (int)type, newCredits);
				if(credits != 0) StSaveLoad.Save(Slot.Data,true);
			}
		} else {
			if(credits != 0) StGoogleMulti.Login();
		}

		string sign = "";
		// Cristal balances get the "##" suffix, and every other type gets "#$".
		if (type == CreditType.Cristal) {
			sign = "##";
		} else {
			sign = "#$";
		}

		Messenger<string,string>.Broadcast("UpdateCredit",type.ToString(),newCredits.ToString()+sign,MessengerMode.DONT_REQUIRE_LISTENER);
		return allLoaded;
	}



    public static int nextUp() {
        // The experience needed doubles with each level: 50 at level 0 and 400 at level 3.
        return Mathf.FloorToInt( baseExp * Mathf.Pow(2, slot0.lvl) );
    }
    
	public static void AddExp (int exp) {
		slot0.exp = slot0.exp + exp;

		int nexLvlExp = nextUp();
		// Several levels can be gained at once. At level 0, adding 160 leaves 110 after level 1
		// and 10 after level 2, then stops because 10 is below 200.
		while(slot0.exp>=nextUp()){
			slot0.exp = slot0.exp - nextUp();
			LevelUp();
		}

		if(exp != 0) StSaveLoad.Save(Slot.Data,true);

		nexLvlExp = nextUp();
		Messenger<string,string>.Broadcast("lvl",string.Empty,"LEVEL " + slot0.lvl.ToString(),MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger<string,string>.Broadcast("exp",string.Empty,slot0.exp.ToString(),MessengerMode.DONT_REQUIRE_LISTENER);
		Messenger<string,string>.Broadcast("nExp",string.Empty,nexLvlExp.ToString(),MessengerMode.DONT_REQUIRE_LISTENER);

		float expBarValue = (float)slot0.exp / (float)nexLvlExp;
		Messenger<string,float>.Broadcast("expBar",string.Empty,expBarValue,MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	// Called when player level up
	static void LevelUp () {

		// Each level adds one stat point and saves the stats slot.
		slot0.lvl = (byte)(slot0.lvl+1);
        slot3.tStats++;
        StSaveLoad.Save(Slot.Stats, true);

        MnPopup.ins.Show("CONGRATULATIONS\n" + "LEVEL " + slot0.lvl + "\nSTAT +1", null);
	}


}
