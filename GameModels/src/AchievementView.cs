/*
 * Shows one star per win: SetStarts activates each of the first five sprites whose index is below
 * WinCount, so WinCount 3 lights indices 0 to 2.
 */
using System.Collections.Generic;

public class AchievementView : AchievementViewBase {

    public List<UISprite> strarssprt;
    public override void Bind()
    {
        base.Bind();
    }


    public void SetStarts()
    {
        for (int i = 0; i <= 4 ; i++)
        {
            strarssprt[i].gameObject.SetActive(((ViewModelObject as AchievementViewModel).WinCount > i));
        }
    }

}
