/// <summary>
/// Two modes, ONCE (value 0) and ALWAYS (value 1).
/// </summary>
public enum LookAtType
{
	ONCE,
	ALWAYS
}
