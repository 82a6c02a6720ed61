/*
 * Load ends at once, with no work and no progress reports; Setup and OnLoaded only run the base
 * class steps.
 */
using System.Collections;

public class GameScene : GameSceneBase
{
    
    public override IEnumerator Load(UpdateProgressDelegate progress)
    {
        yield break;
    }

    public override void Setup()
    {
        base.Setup();
        
    }

    public override void OnLoaded()
    {
        base.OnLoaded();
    }
    
}
