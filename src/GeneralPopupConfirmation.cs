/*
 * Fills a confirmation popup in one of two layouts: an OK-only container or an OK and Cancel
 * container. Each activate method hides the other container, finds the title, info and buttons
 * inside the chosen one and caches them. The matching text setter should therefore be called
 * afterwards, so it reaches the same buttons.
 */
using UnityEngine;

public class GeneralPopupConfirmation : MonoBehaviour {

    public GameObject containerAccept;
    public GameObject containerAcceptCancel;

    private UILabel labelTitle;
    private UILabel labelInfo;
    private UIButton btnAccept;
    private UIButton btnCancel;

    public void activateLayoutAccept(string _title, string _info, EventDelegate.Callback _onAccept){
        containerAcceptCancel.SetActive(false);
        containerAccept.SetActive(true);

        btnAccept = containerAccept.transform.Find("Button OK").GetComponent<UIButton>();
        labelTitle = containerAccept.transform.Find("Block Background").Find("Label Title").GetComponent<UILabel>();
        labelInfo = containerAccept.transform.Find("Label Info").GetComponent<UILabel>();

        labelTitle.text = _title;
        labelInfo.text = _info;

        // Add appends, so calling activate again on the same popup stacks handlers on the button.
        if (_onAccept != null) { EventDelegate.Add(btnAccept.onClick, _onAccept); }
    }
    public void setLayoutAcceptBtnText(string _text){
        // Falls back to the OK-only container only when nothing is cached. After
        // activateLayoutAcceptCancel, the cached button is the one in the other container.
        if (btnAccept == null){
            btnAccept = containerAccept.transform.Find("Button OK").GetComponent<UIButton>();
        }
        btnAccept.transform.Find("Label Title").GetComponent<UILabel>().text = _text;
    }

    public void activateLayoutAcceptCancel(string _title, string _info, EventDelegate.Callback _onAccept, EventDelegate.Callback _onCancel){
        containerAccept.SetActive(false);
        containerAcceptCancel.SetActive(true);

        btnAccept = containerAcceptCancel.transform.Find("Button OK").GetComponent<UIButton>();
        btnCancel = containerAcceptCancel.transform.Find("Button Cancel").GetComponent<UIButton>();
        labelTitle = containerAcceptCancel.transform.Find("Block Background").Find("Label Title").GetComponent<UILabel>();
        labelInfo = containerAcceptCancel.transform.Find("Label Info").GetComponent<UILabel>();

        labelTitle.text = _title;
        labelInfo.text = _info;

        if (_onAccept != null) { EventDelegate.Add(btnAccept.onClick, _onAccept); }
        if (_onCancel != null) { EventDelegate.Add(btnCancel.onClick, _onCancel); }
    }
    public void setLayoutAcceptCancelBtnText(string _textAccept, string _textCancel){
        // Without an earlier activate call, both buttons are looked up in the OK and Cancel
        // container.
        if (btnAccept == null) {
            btnAccept = containerAcceptCancel.transform.Find("Button OK").GetComponent<UIButton>();
        }
        if (btnCancel == null) {
            btnCancel = containerAcceptCancel.transform.Find("Button Cancel").GetComponent<UIButton>();
        }

        btnAccept.transform.Find("Label Title").GetComponent<UILabel>().text = _textAccept;
        btnCancel.transform.Find("Label Title").GetComponent<UILabel>().text = _textCancel;
    }
}
