/// <summary>
/// Names and separators shared with the server's runtime parameters.
/// </summary>
public static class GlobalsVariableNames
{
	/// <summary>
	/// Parameter listing a label per power-up, as "id:label;id:label".
	/// </summary>
	public const string POW_ASSET_POWERUPS = "POW_ASSET_POWERUPS";
	public const string CSH_SEP = ";";
	public const string CSH_PAIR_SEP = ":";
}
