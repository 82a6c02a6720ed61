/*
 * Load ends at once with no work, and Setup runs only the base setup.
 */
using System.Collections;

public class WorldScene : WorldSceneBase
{

    public override IEnumerator Load(UpdateProgressDelegate progress)
    {
        yield break;
    }

    public override void Setup()
    {
        base.Setup();
    }
}
