/// <summary>
/// Asset controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class AssetController : AssetControllerBase
{
	public AssetController() : base()
	{
	}

	public override void InitializeAsset(AssetViewModel asset) {
	}

}
