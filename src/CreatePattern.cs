/// <summary>
/// Explicit NONE = -1 makes PATTERN_A 0, PATTERN_B 1 and PATTERN_C 2.
/// </summary>
public enum CreatePattern
{
	NONE = -1,
	PATTERN_A,
	PATTERN_B,
	PATTERN_C,
}
