/*
 * Applies one metal color to each assigned material, skipping empty slots.
 */
using UnityEngine;

public class ColorBuilder : MonoBehaviour {

    public MaterialColor[] materials;

    public void SwapColor(MetalColor color) {
        for (int i = 0; i < materials.Length; i++) {
            if (materials[i]) {
                materials[i].SwapColor(color);
            }
        }
    }
}
