/*
 * A sound asset: the base asset data plus its audio clip.
 */
using UnityEngine;

public class AssetSound : AssetBase
{
    public AudioClip clip;
}
