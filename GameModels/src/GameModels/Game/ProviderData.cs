/*
 * Pairs a provider name with an asset name; Asset keeps a list of these.
 */
namespace GameModels.Game
{
    public class ProviderData
    {
        public ProviderData()
        {
        }
        public string ProviderName { get; set; }
        public string AssetName { get; set; }
    }
}
