/*
 * Runs one modal confirm dialog through static calls on the instance that Awake registers and
 * hides. Show rewires the buttons for each message. With a cancel callback, OK moves left and both
 * Cancel and Close cancel. Without one, Cancel is hidden, OK is centred and Close acts as OK.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour {

    public static ConfirmDialog instance;

    public Text textMessage;
    public Button buttonOK;
    public Button buttonCancel;
    public Button buttonClose;

    public static void Show(string message, Action onOK=null, Action onCancel=null) {
        // Does nothing until Awake has run on the dialog object.
        if (instance == null) return;
        instance.Init(message, onOK, onCancel);
        instance.visible = true;
    }

    public static void Close() {
        if (instance == null) return;
        instance.visible = false;
    }

    public static void Destroy() {
        if (instance != null) {
            GameObject.Destroy(instance.gameObject);
            instance = null;
        }
    }

    public bool visible {
        // Visibility is the object's own active flag, so hiding deactivates the whole dialog.
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    void Awake() {
        instance = this;
        visible = false;
    }

    void Init(string message, Action onOK, Action onCancel) {
        textMessage.text = message;
        buttonOK.onClick.RemoveAllListeners();
        // Closing before the callback lets the callback call Show again and leave the dialog open.
        buttonOK.onClick.AddListener(()=> {
            Close();

            if (onOK != null) onOK();
        });

        if (onCancel != null) {
            buttonOK.gameObject.transform.localPosition = new Vector3(-100, -110, -397);
            buttonCancel.gameObject.SetActive(true);
            buttonCancel.onClick.RemoveAllListeners();
            buttonCancel.onClick.AddListener(()=> {
                Close();

                if (onCancel != null) onCancel();
            });

            buttonClose.onClick.RemoveAllListeners();
            buttonClose.onClick.AddListener(()=> {
                Close();

                if (onCancel != null) onCancel();
            });
        } else {
            buttonOK.gameObject.transform.localPosition = new Vector3(0, -110, -397);

            buttonCancel.gameObject.SetActive(false);
            buttonClose.onClick.RemoveAllListeners();
            buttonClose.onClick.AddListener(() => {
                Close();

                if (onOK != null) onOK();
            });
        }
    }

}
