/// <summary>
/// Controller for provider data.
/// </summary>
public class ProviderDataController : ProviderDataControllerBase
{
    /// <summary>
    /// Provider data started.
    /// </summary>
    /// <param name="providerData"></param>
    public override void InitializeProviderData(ProviderDataViewModel providerData)
    {
    }
}
