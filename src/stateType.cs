/// <summary>
/// Which options submenu is open.
/// </summary>
public enum stateType
{
	state_option,
	state_credits,
	state_help,
	state_stats
}
