/// <summary>
/// Colour channels Red, Green, Blue and Alpha, numbered 0 to 3.
/// </summary>
public enum MegaChannel
{
	Red,
	Green,
	Blue,
	Alpha
};
