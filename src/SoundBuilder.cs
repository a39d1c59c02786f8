/*
 * Puts a sound asset's clip on the AudioSource at the asset's type1 index. It switches the source
 * off and on around the change, then plays or unmutes it; prefabs without an AssetSound are
 * ignored.
 */
using UnityEngine;

public class SoundBuilder : MonoBehaviour {

    public AudioSource[] soundSource;

    public void SwapSound(GameObject soundPrefab) {
        AssetSound assetSound = soundPrefab.GetComponent<AssetSound>();
        if (assetSound) {
            byte type1 = assetSound.type1;
            soundSource[type1].enabled = false;
            soundSource[type1].clip = assetSound.clip;
            soundSource[type1].enabled = true;
			
			CheckPlay(type1);
        }
    }

    public void CheckPlay(byte type1) {
        // A muted source is unmuted instead of played, so only a later CheckPlay starts it.
        if (!soundSource[type1].mute) {
            soundSource[type1].Play();
        }
        else if (soundSource[type1].mute) {
            soundSource[type1].mute = false;
        }
    }
}
