/*
 * Spawns the garage car here on Start and builds it from the player's saved id table and colors,
 * taken through DeepClone and Clone. It also seeds the color manager's current color from the
 * first saved color.
 */
using UnityEngine;

public class GaragePoint : MonoBehaviour {
	
	public GameObject baseCarPrefab;
	public CustomBuilder customBuilder;

	void Start () {
		GameObject gObj = (GameObject)Instantiate(baseCarPrefab, transform.position, transform.rotation);
		customBuilder = gObj.GetComponentInChildren<CustomBuilder>();
		customBuilder.idTable = MnPlayer.ins.slot5.idTable.DeepClone();
        customBuilder.colors = (MetalColor[])MnPlayer.ins.slot6.colors.Clone();
        MnGarageUI.ins.colorManager.currentMetalColor = MnPlayer.ins.slot6.colors.Get(0).Clone();
		customBuilder.BuildAll();
    }
}
