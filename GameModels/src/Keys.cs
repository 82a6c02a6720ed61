/// <summary>
/// String key names, one for the settings JSON and one for the bundles JSON.
/// </summary>
internal static class Keys
{
    public static readonly string settingsJSON = "settingsJSON";
    public static readonly string BubndelsJSON = "BubndelsJSON";

}
