/*
 * Assembles a car from idTable, where each (type0, type1) slot holds an item id. SwapItem looks up
 * the prefab for that id and hands it to the body builder for body parts or to the sound builder
 * for sounds. BuildAll builds the sounds and then the car body; swapping the body reruns SwapItem
 * for every other body type on the new body. It then enables physics and the engine. The saved
 * color for a body type is reapplied after each swap of that type.
 */
using UnityEngine;
using System;

public class CustomBuilder : MonoBehaviour {

    public Engine engine;
	
    GameObject body;
	
    public BodyBuilder bodyBuilder;
    public SoundBuilder soundBuilder;
    public ByteTable idTable;
    public MetalColor[] colors;
    public byte[] statBonuses;
	
	public FloatingElementWorld avatarFloatings;
	
	public void SwapItem(byte type0, byte type1, byte id) {
		// The id is stored before the prefab lookup, so the table keeps the choice even when no
		// prefab is found.
		idTable.Get(type0).SetValue(type1, id);
		GameObject prefab = MnAssets.ins.itemTable.Get(type0).Get(type1).GetPrefabOfID(id);
        if (prefab == null) {
            return;
        }

		if (type0 == (byte)AssetType.BodyType) {
		    if (type1 == (byte)BodyType.Car) {
		        SwapBody(prefab);
		    }
		    else {
                bodyBuilder.SwapPart(type1, prefab);
            }
			// Reapplies the stored color for this body type so the newly swapped part takes it.
			bodyBuilder.SwapColor(type1, colors.Get(type1));
		}
		else if (type0 == (byte)AssetType.SoundType) {
			soundBuilder.SwapSound(prefab);
		}
	}

    public void SwapColor(byte type1, MetalColor color) {
        ArrayExtensions.Set(ref colors, type1, color);
        bodyBuilder.SwapColor(type1, color);
    }

	public void BuildName(string playerName) {
		avatarFloatings.pair.GetComponent<AvatarFloatings>().playerName.text = playerName;
    }

    /// <summary>
    /// The new body brings its own BodyBuilder, which BuildSubBody takes over; engine.wheels is
    /// then pointed at that body's wheels.
    /// </summary>
    void SwapBody(GameObject prefab) {
        Destroy(body);

        body = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
        body.transform.parent = transform;
        body.transform.Reset();
		
		BuildSubBody();
        engine.wheels = bodyBuilder.wheelsBuilder.wheels;
    }

    void BuildSubBody() {
        bodyBuilder = body.GetComponent<BodyBuilder>();
		byte value = (byte)(Enum.GetValues(typeof(BodyType)).Length);
		// The loop starts at 1, skipping the value 0, and swaps each remaining body type's stored
		// id onto the new body.
		for (byte i = 1; i < value; i++) {
			SwapItem((byte)AssetType.BodyType, i, idTable.Get((byte)AssetType.BodyType).GetValue(i));
		}
    }

    public void BuildAllSounds() {
		byte type0 = (byte)AssetType.SoundType;
		byte typeLength = (byte)((Enum.GetValues(typeof(SoundType)).Length));
		for (byte i = 0; i < typeLength; i++) {
			SwapItem(type0, i, idTable.Get(type0).GetValue(i));
		}
	}
	
	public void BuildAllColors() {
		for (byte i = 0; i < colors.Length; i++) {
			bodyBuilder.SwapColor(i, colors[i]);
		}
	}

    public void BuildAll() {
		BuildAllSounds();
		SwapItem((byte)AssetType.BodyType, (byte)BodyType.Car, idTable.Get((byte)AssetType.BodyType).GetValue((byte)BodyType.Car));
        transform.root.rigidbody.isKinematic = false;
		
        engine.enabled = true;
    }

    public void BuildStats(byte[] stats) {
        statBonuses = stats;
		
        // Stats act as percentages: a stat of 20 multiplies by 1.2. Each call multiplies the
        // current base values again.
        engine.baseMaxSpeed = (engine.baseMaxSpeed * (1 + stats.Get(0) * 0.01f));
		engine.baseMaxTorque = (engine.baseMaxTorque * (1 + stats.Get(1) * 0.01f));

        engine.Init();
    }
}
