/*
 * Fills in and shows the window for one trade-center location, and tears it down again.
 * ShowWindowFor sets the sprites and specialty label, fades the window in and plays a sound. It
 * creates a MissionHUD for each mission, or only for the first one when the player has no stars,
 * then repositions or scrolls and logs analytics. Each HUD is recorded in _openMissionHuds so that
 * CloseWindow can destroy it.
 */
using DarkTonic.MasterAudio;
using GameModels.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TradeCenterWindow : MonoSingleton<TradeCenterWindow>
{
    List<GameObject> _openMissionHuds = new List<GameObject>();
    public GameObject missionHudPrefab;
    public UISprite logoSprite;
    public UISprite spriteBG;
    public List<UISprite> MentorSprites;
    public LabelLanguage SpecializeLabel;
    public TweenAlpha _tweenAlpha;
    public UIGrid _missionsGrid;
    public UILabel goalLbl;
    public UIPanel tutorialPanel;


    public override void Init()
    {
        base.Init();
        base.gameObject.SetActive(true);
        // The window starts hidden: the fade plays in reverse until ShowWindowFor plays it
        // forward.
        _tweenAlpha.PlayReverse();
    }

    public void ShowWindowFor(LocationViewModel LocationViewModel, int? MissionWonId = null, bool? isWom = null)
    {
        if (AppData.instance.playerData.IsTutorialMode)
        {
            // This needs at least one mission with Star 0, or First throws; "C0" formats the goal
            // as currency with no decimals, e.g. 5000 shows as "$5,000" under an en-US culture.
            goalLbl.text = LocationViewModel.Missions.Where(m => m.Star == 0).First().Goal.ToString("C0");
        }

        // One icon id names every sprite, e.g. id 3 gives background and logo "3" and mentor
        // sprites "mentor3".
        spriteBG.spriteName = LocationViewModel.ClientIconId.ToString();
        this.logoSprite.spriteName = LocationViewModel.ClientIconId.ToString();
        MentorSprites.ForEach(x => x.spriteName = "mentor" + LocationViewModel.ClientIconId);

        // Each asset class maps to a localization key, while Bitcoin sets the text directly; any
        // other value leaves the label as it was.
        switch (LocationViewModel.Specialize)
        {
            case "FOREX":
                SpecializeLabel.Key = "AssetType1";
                break;
            case "Stocks":
                SpecializeLabel.Key = "AssetType4";
                break;
            case "Indices":
                SpecializeLabel.Key = "AssetType3";
                break;
            case "Commodities":
                SpecializeLabel.Key = "AssetType2";
                break;
            case "Bitcoin":
                SpecializeLabel.text = "Bitcoin";
                break;
        }
        _tweenAlpha.enabled = true;
        _tweenAlpha.PlayForward();

        // Only true plays the reveal sound; false and null both play the entry sound.
        if (isWom == true)
        {
            MasterAudio.PlaySound("new_mission_revealed", 1f, null, 1f);
        }
        else
        {
            MasterAudio.PlaySound("Enter_trade_centre 2");
        }


      

        // scrollMove adds each starred HUD's height, scaled by its x scale, plus 45 of spacing;
        // e.g. two starred HUDs 200 high at scale 0.8 give 2 × (160 + 45) = 410.
        float missionHUDHieghtSize = 0f;
        float scrollMove = 0f;
        int showedMissionCount = 0;
        // A player with no stars sees only the first mission, placed in the tutorial panel at y =
        // -50.
        if (MarketMadnessGameView.instance.MarketMadnessGame.Player.TotalStarsCount == 0)
        {
            MissionViewModel firstMission = LocationViewModel.Missions.First();
            tutorialPanel.gameObject.SetActive(true);
            GameObject missionHUD = NGUITools.AddChild(tutorialPanel.gameObject, missionHudPrefab);
            missionHUD.transform.localPosition = new Vector2(missionHUD.transform.localPosition.x, -50);
			
            _openMissionHuds.Add(missionHUD);
            MissionHUD mHud = missionHUD.GetComponent<MissionHUD>();
            mHud.Init(firstMission);

            missionHUDHieghtSize = missionHUD.GetComponent<UIWidget>().localSize.y * missionHUD.transform.localScale.x;
            if (firstMission.Star > 0)
            {
                scrollMove += missionHUDHieghtSize + 45;
                showedMissionCount++;
            }
        }
        else
        {
            tutorialPanel.gameObject.SetActive(false);
            foreach (MissionViewModel m in LocationViewModel.Missions)
            {
                GameObject missionHUD = NGUITools.AddChild(_missionsGrid.gameObject, missionHudPrefab);
                _openMissionHuds.Add(missionHUD);
                MissionHUD mHud = missionHUD.GetComponent<MissionHUD>();
                mHud.Init(m);

                missionHUDHieghtSize = missionHUD.GetComponent<UIWidget>().localSize.y * missionHUD.transform.localScale.x;
                if (m.Star > 0)
                {
                    scrollMove += missionHUDHieghtSize + 45;
                    showedMissionCount++;
                }
            }

            // The popup appears only when isWom was passed, the player has not left a lead, has
            // fewer than 4 stars, and ShowWelcomeLead is on. Approving it registers the stored
            // email, name and phone, and the response is ignored.
            if (isWom != null && !AppData.instance.playerData.LeftLead && MarketMadnessGameView.instance.MarketMadnessGame.Player.TotalStarsCount < 4
                && AppData.instance.ShowWelcomeLead)
            {
                var apprv = MarketMadnessGameView.instance.ShowPopup<ApproveRegLead>();
                apprv.Show(() =>
                {
                     MonoSingleton<BackEnd>.instance.RegisterLead(AppData.instance.playerData.Email, AppData.instance.playerData.Name, AppData.instance.playerData.PhoneNumber, LeadFormType.WelcomeNameEmailPhone, string.Empty, string.Empty,
                      (respons) => {});
                });
            }
        }

        // When every mission is starred, the grid lays itself out; otherwise the scroll view moves
        // up by the starred HUDs' combined height.
        if (showedMissionCount == LocationViewModel.Missions.Count)
        {
                _missionsGrid.Reposition();
        }
        else
        {
            Transform scrollView = base.GetComponentInChildren<UIScrollView>().gameObject.transform;
            Vector3 vect = scrollView.localPosition;
            vect.y = scrollMove;
            scrollView.localPosition = vect;
        }

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Location", "LocationOpened", LocationViewModel.Name, 0);

        // Google Analytics logs on every platform; GameAnalytics logs only off WebGL.
        if (Application.platform != RuntimePlatform.WebGLPlayer)
        {
            GameAnalyticsSDK.Events.GA_Design.NewEvent("LocationOpened:" + LocationViewModel.Name);
        }
    }

    public void CloseWindow()
    {
        _tweenAlpha.PlayReverse();
        this._openMissionHuds.ForEach(m => GameObject.Destroy(m));
    }
}
