/// <summary>
/// Each name is a prefab under Resources/Prefabs/Effects with the "text_" prefix.
/// </summary>
public enum PetCubeTextEffect
{
	Perfect,
	NextStage,
}
