/// <summary>
/// Friend profit controller whose constructor and initialization hook add nothing to the base
/// class.
/// </summary>
public class FriendProfitController : FriendProfitControllerBase
{
	public FriendProfitController() : base()
	{
	}

	public override void InitializeFriendProfit(FriendProfitViewModel friendProfit) {
	}

}
