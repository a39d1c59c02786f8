using UnityEngine;

public class TickBox : MonoBehaviour {

    public GameObject tick;

    /// <summary>
    /// Shows this tick and hides those of the other TickBoxes under the same parent.
    /// </summary>
    public void SelectThis() {
        Transform parent = transform.parent;
        for (int i = 0; i < parent.childCount; i++) {
            TickBox box = parent.GetChild(i).GetComponent<TickBox>();
            if (box) {
                box.tick.SetActive(false);
            }
        }
        tick.SetActive(true);
    }
}
