/*
 * Dialogs receive their content through Setup. BasicDialog reads a BasicDialogParam for its text
 * and an optional action, and on OK it hides itself through DialogManager before running that
 * action.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogParams
{

}

public class BaseDialog : MonoBehaviour {

	public DialogIndex dialogID;

	public virtual void Setup(DialogParams dialogParams)
	{

	}
}

public class BasicDialogParam : DialogParams
{
	public string message;
	public System.Action action;

	public BasicDialogParam(string message, System.Action action = null)
	{
		this.message = message;
		this.action = action;
	}

}

public class BasicDialog : BaseDialog
{
	public Text message;
	public System.Action action = null;


	public override void Setup (DialogParams _dialogParams)
	{
		// Any other DialogParams subtype makes the as-cast null, so this line throws.
		message.text = (_dialogParams as BasicDialogParam).message;
		action = (_dialogParams as BasicDialogParam).action;
	}

	public void OnButtonOK()
	{
		DialogManager.instance.Hide ();
		if (action != null) {
			action ();
		}
	}

}
