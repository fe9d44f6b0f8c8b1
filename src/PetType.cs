/// <summary>
/// Numbered 1 to 9, as the code casts 1..9 to it; each name is a prefab under Resources/Prefabs/Pets.
/// </summary>
public enum PetType
{
	Cheetah = 1,
	Cow,
	Fox,
	Horse,
	Monkey,
	Panda,
	Pig,
	Rabbit,
	Tiger,
}
