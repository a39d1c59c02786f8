// Stand-in for the NGUI widget library: widget state and click/change lists, nothing drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Sent by the input camera when the widget is clicked.</summary>
    void OnClick() { EventDelegate.Execute(onClick); }
}

/// <summary>Sets the target active or inactive when its object is clicked.</summary>
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick() { target.SetActive(state); }
}

/// <summary>Sends a message by name to the target when its object is clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick() { target.SendMessage(functionName); }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Scrolls back to the start: nothing to draw here.</summary>
    public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public float cellHeight = 200;
    /// <summary>Cells a row; 0 puts every child in one row.</summary>
    public int maxPerLine = 0;

    /// <summary>Places the children in order, in rows from the top left.</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int col = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            transform.GetChild(i).localPosition = new Vector3(col * cellWidth, -row * cellHeight, 0);
        }
    }
}

public class UICenterOnClick : MonoBehaviour
{
    /// <summary>Centres the grid on this item: nothing to draw here.</summary>
    public void Flash() { }
}

public class UIPopupList : MonoBehaviour
{
    public string value;
    public List<EventDelegate> onChange = new List<EventDelegate>();
}

public class UISlider : MonoBehaviour
{
    /// <summary>A plain field: setting it runs nothing.</summary>
    public float value;
    public List<EventDelegate> onChange = new List<EventDelegate>();
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback callback) { this.callback = callback; }

    public void Execute() => callback();

    /// <summary>Replaces the list's contents with the one callback.</summary>
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate(callback));

    /// <summary>Runs each delegate of a copy of the list, so handlers may change it; null runs nothing.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}
