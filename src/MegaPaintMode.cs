/// <summary>
/// Defines the different modes used when painting MegaSelect values.
/// </summary>
public enum MegaPaintMode
{
	Add,
	Subtract,
	Set,
	Multiply,
}
