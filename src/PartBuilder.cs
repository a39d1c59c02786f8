/*
 * Replaces the single part under pivot with a new instance of the prefab. It then points
 * partColorBuilder at the new part's materials, so the prefab's root needs a ColorBuilder.
 */
using UnityEngine;

public class PartBuilder : MonoBehaviour {

    public Transform pivot;
    GameObject part;
    public ColorBuilder partColorBuilder;

    public void SwapPart(GameObject prefab) {
        Destroy(part);

		part = (GameObject)Instantiate(prefab);
        part.transform.parent = pivot.transform;
        part.transform.Reset();

        partColorBuilder.materials = part.GetComponent<ColorBuilder>().materials;
    }

    public void SwapPartColor(MetalColor metalColor) {
        partColorBuilder.SwapColor(metalColor);
    }
}
