/// <summary>
/// String constants for the bundle store type names PowerUp and MadCoins.
/// </summary>
internal static class BundleStoreType
{
    public static readonly string PowerUp = "PowerUp";
    public static readonly string MadCoins  = "MadCoins";

}
