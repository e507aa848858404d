using UnityEngine;
using UnityEngine.UI;

// "Prefab/Dialog": the one dialog every confirm, quit and warning message goes through (Dialog.GetDialog,
// InfoWindowsCtrl). Yes, No and OK pass themselves to Dialog.OnButtonClick, as the prefab's button events do;
// OK is also InfoWindowsCtrl.AddWatchADInfo's "watch an ad" answer.
public static partial class Scenes
{
    static partial void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Prefab/Dialog", BuildDialog);
    }

    static GameObject BuildDialog()
    {
        GameObject root = Ui("Dialog", null);
        Dialog dialog = Add<Dialog>(root);

        // The dimmed backdrop: a tap on it shakes the box (input is held by the dialog).
        dialog.backdropButton = Btn("Backdrop", root.transform, dialog, "Shake");
        dialog.messageRoot = Ui("Root", root.transform).GetComponent<RectTransform>();
        dialog.messageFrameBg = Img("Frame", dialog.messageRoot).rectTransform;
        dialog.messageTextMesh = Label("Message", dialog.messageRoot);
        dialog.warnMessageTextMesh = Label("Warning", dialog.messageRoot);

        dialog.yesButton = DialogButton("Yes", "YES", dialog, new Vector2(150, -120));
        dialog.noButton = DialogButton("No", "NO", dialog, new Vector2(-150, -120));
        dialog.okButton = DialogButton("Ok", "OK", dialog, new Vector2(0, -120));
        dialog.yesButtonRectTransform = dialog.yesButton.GetComponent<RectTransform>();
        dialog.noButtonRectTransform = dialog.noButton.GetComponent<RectTransform>();

        dialog.warnNormalColor = Color.white;
        dialog.warnHighLightColor = Color.yellow;
        dialog.warnFlashHighLightInterval = 0.2f;
        dialog.warnFlashNormalInterval = 0.2f;
        dialog.warningMessageDuration = 2f;
        dialog.warningMessageDurationLeftTime = 2f;
        return root;
    }

    static Button DialogButton(string name, string caption, Dialog dialog, Vector2 position)
    {
        Button button = Btn(name, dialog.messageRoot, null, null);
        button.onClick.AddPersistentListener(dialog, "OnButtonClick", button);
        button.GetComponent<RectTransform>().anchoredPosition = position;
        Label("Text", button.transform, caption);
        return button;
    }
}
