/*
 * Popup that offers extra trades for a mission. Show keeps the mission and sets the mentor sprite
 * from its trade center's icon id, and FinishMission hides the popup and collects all trades.
 */
using UnityEngine;

public class BuyTradesView : PopupBase
{
    public UISprite MentorSprite;
    public MissionViewModel Mission;



    public override bool DestroyInHide
    {
        get { return true; }
    }


    public override bool isCloseableFromBack
    {
        get
        {
            return false;
        }
    }

    public void Show(MissionViewModel mission)
    {
        base.Show();
        Mission = mission;
        MentorSprite.spriteName = "mentor" + mission.TradeCenterVM.ClientIconId.ToString();

    }
    public void OnDisable()
    {
        MarketMadnessGameView.instance.blockCollider.SetActive(false);
    }

    public void FinishMission()
    {
        Hide();
        Mission.CollectAllTrades.Execute();
    }




    public void BuyTrades()
    {

        // After a completed purchase, the bundle's Base count is added to the mission's remaining
        // trades, the backend is told, and the popup closes.
        AppData.instance.ItemsBundleDic[AppData.instance.BuyTradeName].purchaseProduct(() =>
        {
            Mission.RemainsTradesCount += AppData.instance.ItemsBundleDic[AppData.instance.BuyTradeName].Base;
            MonoSingleton<BackEnd>.instance.BuyTrades(Mission);
            Hide();
        });
    }
}
