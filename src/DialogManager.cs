/*
 * Keeps at most one dialog on screen. Each dialog is instantiated from a prefab under
 * Resources/Prefabs/GUI, looked up by DialogIndex, and parented under this object. ShowDialog
 * destroys any current dialog before adopting the new one, and Hide destroys the current one. Both
 * then ask Unity to unload unused assets. IsShowingDialog reports whether a dialog is held.
 */
using UnityEngine;
using System.Collections.Generic;


public class DialogManager : SingletonMono<DialogManager>
{
    private Dictionary<DialogIndex, string> dialogDictionary;
    private BaseDialog currentDialog;

	//check showing dialog
	public bool IsShowingDialog
	{
		get {
            return currentDialog != null;
		}
	}
    #region initialization
    private void Awake()
    {
        Init();
    }

    // Use this for initialization
    private void Init()
    {
        dialogDictionary = new Dictionary<DialogIndex, string>();
        // Only indices mapped here resolve; for any other index, DialogPrefabByIndex returns null.
        dialogDictionary[DialogIndex.BasicDialog] = "BasicDialog";
        dialogDictionary[DialogIndex.ConfirmationDialog] = "ConfirmationDialog";

        currentDialog = null; 
    }
    #endregion

    public void ShowDialog(DialogIndex dialogID, DialogParams dialogParams)
    {
		BaseDialog _dialog = (Instantiate(DialogPrefabByIndex(dialogID)) as GameObject).GetComponent<BaseDialog>();
        if (_dialog == null)
        {
            Debug.LogError("dialog prefab not found " + dialogID);
            return;
        }
        //hide dialog if current dialog
        if (currentDialog != null)
        {
            Destroy(currentDialog.gameObject);
            currentDialog = null;
            Resources.UnloadUnusedAssets();
        }

        // These steps set unit scale, copy this object's sizeDelta and zero the anchored position,
        // so the dialog covers the same area as its parent.
        _dialog.transform.parent = transform;
        _dialog.transform.localScale = Vector3.one;
        _dialog.GetComponent<RectTransform>().sizeDelta = GetComponent<RectTransform>().sizeDelta;
        _dialog.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        _dialog.dialogID = dialogID;
        _dialog.Setup(dialogParams);
        // The new dialog becomes current only after Setup has been called with its parameters.
        currentDialog = _dialog;
    }

    public void Hide()
    {
        if (currentDialog == null) return;

        Destroy(currentDialog.gameObject);
        Resources.UnloadUnusedAssets();
        currentDialog = null;
    }

    public GameObject DialogPrefabByIndex(DialogIndex dialogID)
    {
        if (dialogDictionary.ContainsKey(dialogID))
        {
			Debug.Log("===> DialogManager load prefab "+"Prefabs/GUI/" + dialogDictionary[dialogID]);
            return Resources.Load("Prefabs/GUI/" + dialogDictionary[dialogID], typeof(GameObject)) as GameObject;
        }
        return null;
    }
}
