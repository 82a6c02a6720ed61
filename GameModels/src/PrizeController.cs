/// <summary>
/// Controller for prize.
/// </summary>
public class PrizeController : PrizeControllerBase
{
    /// <summary>
    /// Prize started.
    /// </summary>
    /// <param name="prize"></param>
    public override void InitializePrize(PrizeViewModel prize)
    {
    }
}
