/*
 * A single popup panel with two layouts: an info message with an OK button, or a question with
 * accept and decline buttons. Each Show first hides all buttons, then shows only the ones its
 * layout needs and assigns their click handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnPopup : MonoBehaviour
{

    static MnPopup _ins;

    public GameObject popUpMenu;

    public UILabel infoLabel;

    public UIButton okButton;

    public UIButton acceptButton;

    public UIButton declineButton;

    public static MnPopup ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<MnPopup>();
            }
            return _ins;
        }
    }

    void DisableAll()
    {
        okButton.gameObject.SetActive(false);
        acceptButton.gameObject.SetActive(false);
        declineButton.gameObject.SetActive(false);
    }

    public void Show(string label, List<EventDelegate> delegs = null)
    {
        DisableAll();
        infoLabel.text = label;
        // The given list replaces the OK button's existing handlers, and null is also assigned as
        // is.
        okButton.onClick = delegs;
        okButton.gameObject.SetActive(true);
        popUpMenu.SetActive(true);
    }

    public void Show(string label, List<EventDelegate> acceptDelegs, List<EventDelegate> declineDelegs)
    {
        DisableAll();
        infoLabel.text = label;
        acceptButton.onClick = acceptDelegs;
        declineButton.onClick = declineDelegs;
        acceptButton.gameObject.SetActive(true);
        declineButton.gameObject.SetActive(true);
        popUpMenu.SetActive(true);
    }

    public void CheckConnection()
    {
        ins.Show("Please Check Your Connection");
    }

}
