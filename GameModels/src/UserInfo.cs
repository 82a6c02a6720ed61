/// <summary>
/// Player summary with nullable counters that stay null when not supplied.
/// </summary>
public class UserInfo
{
	public UserInfo()
	{
	}

	public ulong Id { get; private set; }
	public string DisplayName { get; set; }
	public uint Level { get; set; }
	public ulong Capital { get; set; }
	public ulong? Xp { get; set; }
	// Number of times the double power up have been used
	public uint? DoubleCount { get; set; }
	// Number of times an early exit power up have been used
	public uint? ExitCount { get; set; }
	public uint? ForfeitCount { get; set; }
	public bool IsTutorial { get; set; }
	public long? BonusCollectUtc { get; set; }
}
