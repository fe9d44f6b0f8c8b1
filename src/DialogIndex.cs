/// <summary>
/// Dialog kinds; only BasicDialog has a prefab registered by Scene.
/// </summary>
public enum DialogIndex
{
	BasicDialog,
	ConfirmationDialog,
}
