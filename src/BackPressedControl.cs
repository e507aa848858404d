using UnityEngine;

/// <summary>
/// Opens a quit prompt on the back (Escape) key and closes it on the next press.
/// </summary>
public class BackPressedControl : MonoBehaviour {

    public Dialog backPressedControlDialog;
    public Vector3 targetLocalPosition = Vector3.up * -2000;

    public bool inshow;

    bool wasShowing;

    // Use this for initialization
    void Start ()
    {
        if (backPressedControlDialog != null)
            backPressedControlDialog.gameObject.SetActive(false);
        transform.localPosition = targetLocalPosition;
    }

    // Update is called once per frame
    void Update ()
    {
        // The dialog closes itself on Escape's key-down, so whether it was up is taken then, not at key-up.
        // Checks inShowing as well as inshow because the dialog can be closed by its own
        // buttons or Escape handling, which leaves inshow set.
        if (Input.GetKeyDown(KeyCode.Escape)) wasShowing = inshow && GetBackPressDialog() != null && GetBackPressDialog().inShowing;
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(wasShowing)
            {
                Hide();
            }
            else
            {
                Show();
            }

        }
    }

    public Dialog GetBackPressDialog()
    {
        if (backPressedControlDialog != null)
            return backPressedControlDialog;
        else
            return Dialog.GetDialogWithoutCreate();
    }

    public void Toggle()
    {
        if (inshow)
            Hide();
        else
            Show();
    }

    public void Show()
    {
        inshow = true;
        if (backPressedControlDialog == null)
        {
            // Passing Quit as the yes action makes the dialog show the yes/no pair, with yes on
            // the left.
            Dialog.ShowDialog(DialogMessage.quitTheGame, Quit, null, null, null, true);
        }
        else
        {
            backPressedControlDialog.CurrentDialogShowDialog(DialogMessage.quitTheGame, Quit, null, null, null, true);
        }
    }

    public void Hide()
    {
        inshow = false;
        GetBackPressDialog().CloseDialog(null);
    }

    public void Quit(UnityEngine.UI.Button evt)
    {
        ExtensionMethod.Quit();
    }
}
