// The host: does Unity's part for the game and no more. It builds the two scenes the code loads
// (scene 0, the loader, and "Game") and the prefabs it loads by name, as the scene and prefab files
// would hold them, loads scene 0, drives the engine stand-in's frame loop and hands typed player
// input to the objects. Inspector references that nothing the game does depends on get blank
// placeholders of their type (a child named after the field).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace GameRunner
{
    public class GameHost
    {
        /// <summary>
        /// DeclaredOnly because Fill climbs the base types itself; without it, an inherited public
        /// field would be seen again at every level of the walk. NonPublic lets it reach private
        /// fields marked SerializeField.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// No DeclaredOnly here, so an OnClick declared on a base class is found too. NonPublic
        /// matters because handlers such as GraphIconContainer's OnClick are private.
        /// </summary>
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Kept from Start for BuildLoader, which hands it to BackEnd when scene 0 is built.
        /// </summary>
        string baseUrl;
        /// <summary>
        /// Milliseconds of background time added by "pause"; reset in StartServer so a new server
        /// starts with no offset.
        /// </summary>
        static long background;

        // The tutorial's hints (arrows, finger, tips): hidden in the scene and prefabs until the code shows them.
        static readonly HashSet<string> Hints = new HashSet<string> { "Arrow", "finger", "tutorialStar", "chooseGraphGO", "tutorialFinish",
            "moneySpriteTutorial", "ArrowsSelectBetTutorial", "startBetSpriteTutorial", "timeSpriteTutorial", "tutorialPowerUP",
            "tutorialPowerUPExit", "tutorialPowerUPForfiet", "tutorialPowerUPDouble" };

        /// <summary>The stand-in server last started; its clock follows the game's simulated time.</summary>
        public static GameServer.Server Server;

        /// <summary>Starts the stand-in game server in this process on a free loopback port (seeded from
        /// the given file, or its own seed.json); returns its base URL.</summary>
        public static string StartServer(string seedPath = null)
        {
            // Binding port 0 lets the OS pick a free port; the probe is stopped straight away so
            // the server can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = GameServer.Server.Start(port, seedPath);
            // The epoch is read from the server's own clock before Now is replaced, so the new
            // delegate does not call itself.
            long epoch = Server.Now();
            background = 0;
            // Example: an epoch of 1,000,000 ms, Time.time of 2.5 s and a 3 s pause give 1,000,000
            // + 2,500 + 3,000 = 1,005,500 ms.
            Server.Now = () => epoch + (long)(Time.time * 1000) + background;
            return "http://127.0.0.1:" + port;
        }

        /// <summary>Registers the scenes and prefabs, loads scene 0 and runs until the lobby is up (at
        /// most a minute of game time).</summary>
        public string Start(string baseUrl)
        {
            this.baseUrl = baseUrl;
            Host.Reset();
            AppData.instance.IsReady = false;
            MarketMadnessGameController.instance = null; // a game started before in this process left it
            // Scene 0 and "Loader" build the same loader, so loading by index or by name gives the
            // same objects.
            Host.RegisterScene(0, BuildLoader);
            Host.RegisterScene("Game", BuildGame);
            Host.RegisterScene("Loader", BuildLoader);
            Host.RegisterScene("World", BuildWorld);
            RegisterPrefabs();
            // The loop also needs a controller other than the one present now, so only a
            // controller set during this load ends the wait.
            var before = MarketMadnessGameController.instance;
            Application.LoadLevel(0);
            // At most 120 steps of 0.5 s, which is 60 seconds of game time; the loop stops as soon
            // as the lobby test holds.
            for (int i = 0; i < 120 && !(InLobby() && MarketMadnessGameController.instance != before); i++) Host.Run(0.5f);
            return "started against " + baseUrl + ": " + (InLobby() && MarketMadnessGameController.instance != before ? "lobby reached" : "lobby not reached");
        }

        static bool InLobby()
        {
            // GameObject.Find sees only active objects, so a null here means the loader's "screen"
            // is gone or hidden. The state must also be SelectLocation or Arena.
            return AppData.instance.IsReady && MarketMadnessGameController.instance != null && GameObject.Find("screen") == null
                && MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState.MatchOne(RunningGameState.SelectLocation, RunningGameState.Arena);
        }

        /// <summary>Runs one command line; returns its output, or null for quit.</summary>
        public string Command(string line)
        {
            // At most two parts: the command word and the rest kept whole, so "type name some
            // text" keeps the spaces in its text.
            var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "quit": return null;
                    case "show": return Show();
                    case "wait":
                        // Invariant culture, so "1.5" parses the same way under any system locale.
                        Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                        return Host.QuitRequested ? "application quit" : "waited " + rest + " s";
                    case "click": return Click(rest);
                    case "pause":
                        Host.Pause(true);
                        // The pause wraps the jump, so the game sees a pause and a resume while
                        // the server clock leaps ahead. For example, "pause 30" adds 30,000 ms to
                        // background.
                        background += (long)(float.Parse(rest, CultureInfo.InvariantCulture) * 1000);
                        Host.Pause(false);
                        Host.Frame();
                        return "paused for " + rest + " s";
                    case "call": return Call(rest);
                    case "type": return TypeIn(rest);
                    case "key":
                        // Enum.Parse takes a KeyCode member name and throws on an unknown one,
                        // which the catch below turns into an error line.
                        Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                        Host.Frame();
                        return "pressed " + rest;
                    default: return "commands: click <object>, call <object> <Component.Method> [arg], type <object> <text>, key <KeyCode>, wait <seconds>, pause <seconds>, show, quit";
                }
            }
            catch (Exception e)
            {
                // Methods run through reflection throw TargetInvocationException, and its inner
                // exception carries the handler's own message. Every failure comes back as text,
                // so the command loop keeps going.
                return "error: " + (e is TargetInvocationException ? e.InnerException : e).Message;
            }
        }

        // What NGUI does on a click: every script on the object gets OnClick (a UIButton runs its onClick).
        string Click(string name)
        {
            // Shown throws for an inactive object, so a hidden button cannot be clicked.
            var go = Shown(name);
            int n = 0;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                // Only a parameterless OnClick counts. Each component that has one is invoked, so
                // one click can run several handlers.
                var m = mb.GetType().GetMethod("OnClick", Methods, null, Type.EmptyTypes, null);
                if (m == null) continue;
                m.Invoke(mb, null);
                n++;
            }
            Host.Frame();
            return "clicked " + Address(go) + " (" + n + " handler" + (n == 1 ? ")" : "s)");
        }

        // What a scene's button wiring does: a public handler of a component, with an argument if it takes one.
        string Call(string args)
        {
            var parts = args.Split(' ');
            // The first word with a dot marks Component.Method, so the object name before it may
            // hold spaces. Example: "a b C.M 5" gives at = 2, object "a b", target C.M and
            // argument "5". An at below 1 means there is no dot or no name.
            int at = Array.FindIndex(parts, p => p.Contains('.'));
            if (at < 1) return "usage: call <object> <Component.Method> [arg]";
            var go = Shown(string.Join(" ", parts.Take(at)));
            var target = parts[at].Split('.');
            // First throws when no component has that class name; the catch reports it.
            var mb = go.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == target[0]);
            string arg = string.Join(" ", parts.Skip(at + 1));
            // Only public methods. The overload is chosen by name, with one parameter when an
            // argument was given and none otherwise.
            var method = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .First(m => m.Name == target[1] && m.GetParameters().Length == (arg == "" ? 0 : 1));
            // Enum parameters are parsed by member name. Other parameters are converted with
            // invariant culture, so "2.5" becomes the float 2.5.
            var ps = method.GetParameters().Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg)
                : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            var result = method.Invoke(mb, ps);
            // A handler that returns an IEnumerator does nothing until it is started, so it runs
            // as a coroutine on its own component.
            if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            Host.Frame();
            return "called " + Address(go) + " " + parts[at] + (arg == "" ? "" : "(" + arg + ")") + (Host.QuitRequested ? ": application quit" : "");
        }

        // What an input field does with typed text: its label shows it (a space ends the object's name).
        string TypeIn(string args)
        {
            var parts = args.Split(new[] { ' ' }, 2);
            var go = Shown(parts[0]);
            // Everything after the first space is the text; with nothing after the name, the label
            // is emptied.
            go.GetComponent<UILabel>().text = parts.Length > 1 ? parts[1] : "";
            return "typed into " + Address(go);
        }

        /// <summary>An object by name or by path from its root (e.g. MarketMadnessGame/TopBar/moneyLabel),
        /// active ones first; "#N" picks the N-th of several that share it, in scene order (as show prints them).</summary>
        public static GameObject Find(string name)
        {
            // A '#' at position 0 is part of the name, not an index. A failed TryParse sets index
            // to 0, so the else puts it back to 1 and keeps the whole name. Example: "star#2"
            // gives the name "star" and index 2, and Skip(1) takes the second match.
            int hash = name.LastIndexOf('#'), index = 1;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
            else index = 1;
            var go = Named(name).Skip(index - 1).FirstOrDefault();
            if (go == null) throw new ArgumentException("no object named " + name + (index > 1 ? " #" + index : ""));
            return go;
        }

        // An object the player can reach: NGUI hands input only to objects active in the hierarchy.
        static GameObject Shown(string name)
        {
            var go = Find(name);
            if (!go.activeInHierarchy) throw new ArgumentException(Address(go) + " is not shown");
            return go;
        }

        static List<GameObject> Named(string name)
        {
            // A '/' switches to full-path matching. OrderBy is stable, so inside the active and
            // inactive groups the objects keep the order Host.Objects gives.
            return Host.Objects().Where(o => name.Contains('/') ? Path(o) == name : o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).ToList();
        }

        static string Path(GameObject go)
        {
            // Recursion up the parents: "moneyLabel" under "TopBar" under "MarketMadnessGame"
            // reads MarketMadnessGame/TopBar/moneyLabel.
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }

        // The path, with "#N" where several objects share it.
        static string Address(GameObject go)
        {
            // Numbered in Named's order, the same order Find uses, so an address printed here
            // finds the same object again as long as no match changes its active state.
            var same = Named(Path(go));
            return Path(go) + (same.Count > 1 ? "#" + (same.IndexOf(go) + 1) : "");
        }

        /// <summary>The active labels with text, then the game state.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in Host.Objects().Where(o => o.activeInHierarchy))
            {
                var label = go.GetComponent<UILabel>();
                // Newlines become " / " so each label stays on one output line; labels with empty
                // text are left out.
                if (label != null && !string.IsNullOrEmpty(label.text)) sb.AppendLine("label " + Address(go) + ": " + label.text.Replace("\n", " / "));
            }
            foreach (var web in Host.Objects().Select(o => o.GetComponent<UniWebView>()).Where(w => w != null && w.isShown))
                sb.AppendLine("web page shown: " + web.url);
            // A popup counts as open when it reports so, when it is the quit dialog, or when it is
            // an active instantiated clone.
            foreach (var popup in Host.Objects().Where(o => o.activeInHierarchy && o.GetComponent<PopupBase>() is PopupBase p && (p.IsOpen() || p is QuitDialog || o.name.EndsWith("(Clone)"))))
                sb.AppendLine("popup open: " + Address(popup));
            foreach (var list in Host.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UIPopupList>()).Where(l => l != null))
                sb.AppendLine("list " + Address(list.gameObject) + ": " + string.Join(" | ", list.items) + (list.value == null ? "" : " (chosen: " + list.value + ")"));
            foreach (var hint in Host.Objects().Where(o => o.activeInHierarchy && Hints.Contains(o.name)))
                sb.AppendLine("hint shown: " + Address(hint));
            // In the world scene the output ends after the objects listed above.
            if (GameObject.Find("MainMenu") != null) return sb.Append("world scene: main menu").ToString();
            var controller = MarketMadnessGameController.instance;
            if (controller == null || MarketMadnessGameView.instance == null) return sb.Append("game not loaded").ToString();
            var game = controller.MarketMadnessGame;
            sb.AppendLine("AppData.IsReady: " + AppData.instance.IsReady);
            sb.AppendLine("RunningGameState: " + game.RunningGameState);
            sb.AppendLine("TutorialMode: " + AppData.instance.playerData.IsTutorialMode);
            if (game.Player != null)
            {
                sb.AppendLine("PersonalCapital: " + game.Player.PersonalCapital);
                sb.AppendLine("PowerUps: " + string.Join(", ", game.Player.PowerUps.Select(p => p.Type + "=" + p.Amount)));
            }
            foreach (var view in MarketMadnessGameView.instance.locations.GetComponentsInChildren<LocationViewHUD>())
                sb.AppendLine("location " + Address(view.gameObject) + ": " + view.Location.Name + (view.Location.IsUnlocked ? "" : " (locked)"));
            var mission = controller.LocationController.MissionController.CurrentMission;
            if (mission != null)
            {
                // The trades-left count appears only for missions with a trade limit.
                sb.AppendLine("mission " + mission.Id + ": capital " + mission.Capital + ", status " + mission.Status + (mission.IsTreadeLimit ? ", trades left " + mission.RemainsTradesCount : ""));
                foreach (var trade in mission.Trades)
                    sb.AppendLine("trade " + trade.Id + " " + trade.AssetId + ": " + trade.GraphState + ", investment " + trade.Investment);
                // A graph's end window is listed while it is active; won or lost depends on
                // whether its won panel is active.
                foreach (var graph in Host.Objects().Select(o => o.GetComponent<GraphView>()).Where(g => g != null && g.betEndPrefab.activeInHierarchy))
                    sb.AppendLine("end window " + Address(graph.betEndPrefab) + ": " + (graph.betEndPrefab.GetComponent<BetEndWindow>().wonPanel.activeSelf ? "won" : "lost"));
            }
            // Arena trades are found through their GraphView, since no mission lists them.
            foreach (var arena in Host.Objects().Select(o => o.GetComponent<GraphView>()).Where(g => g != null && g.gameObject.activeInHierarchy && g.IsArenaTrade))
                sb.AppendLine("arena trade " + arena.Trade.AssetId + ": " + arena.Trade.GraphState + ", investment " + arena.Trade.Investment + ", bet duration "
                    + arena.Trade.BetDuration + " s" + (arena.betEndPrefab.activeInHierarchy ? ", end window " + (arena.betEndPrefab.GetComponent<BetEndWindow>().wonPanel.activeSelf ? "won" : "lost") : ""));
            return sb.ToString().TrimEnd();
        }

        // ---- scene 0: the loader ----

        void BuildLoader()
        {
            // Built inactive and activated only after its fields are set, so the loader's Awake
            // sees them.
            var root = Root("LoadView");
            var load = Add<LoadView>(root);
            load.screen = Child(root, "screen");
            load.widget = Add<UIWidget>(load.screen);
            load.widget.width = 1820;
            load.lbl = Add<UILabel>(Child(load.screen, "lbl"));
            load.ProgressBar = Add<UIProgressBar>(Child(load.screen, "ProgressBar"));
            var backEnd = Root("BackEnd");
            Add<BackEnd>(backEnd).baseUrl = baseUrl;
            // BackEnd is activated before the loader root, so its Awake runs first.
            backEnd.SetActive(true);
            root.SetActive(true);
        }

        // ---- the "Game" scene ----

        void BuildGame()
        {
            var sceneObject = Root("GameScene");
            // The quit transition leads to "World", which Start registers with BuildWorld.
            Add<GameScene>(sceneObject)._QuitTransition._Scenes = new[] { "World" };
            sceneObject.SetActive(true);

            var root = Root("MarketMadnessGame");
            var view = root.AddComponent<MarketMadnessGameView>();
            view.GameDataSync = root.AddComponent<GameDataSync>();
            view._BindRunningGameState = true;
            view._BindLocations = true;
            view.googleAnalytics = Add<GoogleAnalyticsV4>(Child(root, "googleAnalytics"));
            view.googleAnalytics.bundleVersion = "1.41";

            view.topBar = Add<UIWidget>(Child(root, "TopBar"));
            view.topBar.width = 1920;
            var topBar = Add<LobbyTopBar>(view.topBar.gameObject);
            topBar._BindPersonalCapital = true;
            topBar.playerDetails = Child(view.topBar.gameObject, "playerDetails");
            Add<PlayerDetails>(topBar.playerDetails);
            // Filled after playerDetails is set, so Fill leaves that reference alone and makes
            // placeholders only for the rest.
            Fill(topBar);

            view.bottomBar = Add<UIWidget>(Child(root, "bottomBar"));
            view.bottomBar.gameObject.SetActive(false);
            view.tradeCenter = Add<UIWidget>(Child(root, "TradeCenterWindow"));
            view.tradeCenter.width = 1830;
            var window = Add<TradeCenterWindow>(view.tradeCenter.gameObject);
            // Fill skips any field whose name contains "prefab", so the mission button prefab is
            // made and set here.
            window.missionHudPrefab = Prefab("MissionHUD button", typeof(MissionHUD), typeof(UIWidget), typeof(BoxCollider));
            var hud = window.missionHudPrefab.GetComponent<MissionHUD>();
            hud.Starts = Enumerable.Range(1, 3).Select(i => Add<UISprite>(Child(hud.gameObject, "star" + i))).ToList();
            // LockSprite and againSprite are the placeholders Prefab's Fill made; they start
            // hidden along with the three stars.
            foreach (var sprite in hud.Starts.Append(hud.LockSprite).Append(hud.againSprite)) sprite.gameObject.SetActive(false);
            window._missionsGrid = Add<UIGrid>(Child(Child(window.gameObject, "missions", typeof(UIScrollView)), "grid"));
            Fill(window);

            view.locations = Add<UIPanel>(Child(root, "locations", typeof(UIScrollView)));
            // Locations go into the grid inside the locations scroll view.
            view._LocationsContainer = Child(view.locations.gameObject, "grid", typeof(UIGrid)).transform;
            view.quitDialog = Add<UIPanel>(Child(root, "quitDialog", typeof(QuitDialog)));
            view.quitDialog.gameObject.SetActive(false);
            view.arenaPanel = Add<UIPanel>(Child(root, "arenaPanel"));
            view.arenaPanel.gameObject.SetActive(false);
            var arena = Add<ArenaView>(view.arenaPanel.gameObject);
            arena.popupListGrid = Add<UIGrid>(Child(arena.gameObject, "popupListGrid"));
            Fill(arena);
            view.RealBtn = Child(root, "RealBtn", typeof(ButtonTestLead), typeof(UIButton));
            Child(view.RealBtn, "label", typeof(UILabel), typeof(LabelLanguage));
            view.SpecialOfferGO = Child(root, "SpecialOffer", typeof(SpecialOffer));
            Fill(view.SpecialOfferGO.GetComponent<SpecialOffer>());
            // The view is filled last, so only references not wired above get placeholders.
            Fill(view);
            root.SetActive(true);
        }

        // ---- the world scene: its scene manager and the main menu view ----

        void BuildWorld()
        {
            var sceneObject = Root("WorldScene");
            // The world's play transition returns to "Loader", which builds the loader again.
            Add<WorldScene>(sceneObject)._PlayTransition._Scenes = new[] { "Loader" };
            sceneObject.SetActive(true);
            var menu = Root("MainMenu");
            Fill(Add<MainMenuView>(menu));
            menu.SetActive(true);
        }

        // ---- prefabs (Resources and the views made by name) ----

        void RegisterPrefabs()
        {
            var mission = Prefab("MissionHUD");
            var missionView = Add<MissionView>(mission);
            missionView._BindTrades = missionView._BindCapital = missionView._BindMissionTimer = missionView._BindStatus = true;
            missionView.GraphContainer = Child(mission, "GraphContainer");
            missionView._TradesContainer = missionView.GraphContainer.transform;
            missionView.graphIcons = Add<GraphIcons>(Child(mission, "graphIcons"));
            missionView.graphIcons.grid = Add<UIGrid>(Child(missionView.graphIcons.gameObject, "grid"));
            // Its name holds "prefab", so Fill would leave it empty; the icon container prefab is
            // registered and set here.
            missionView.graphIcons.containerPrefab = Prefab("GraphIconContainer", typeof(GraphIconContainer), typeof(UIButton)).GetComponent<GraphIconContainer>();
            missionView.starIcons = Enumerable.Range(1, 3).Select(i => Add<StarIcon>(Child(mission, "star" + i))).ToArray();
            foreach (var star in missionView.starIcons) Fill(star);
            missionView.levelProgressBar = Add<UIProgressBar>(Child(mission, "levelProgressBar"));
            missionView.levelProgressBar.backgroundWidget = Add<UIWidget>(missionView.levelProgressBar.gameObject);
            Fill(missionView);

            // The arena graph is built without a GraphIcon, since it has no icon strip.
            Graph("TradeView");
            Graph("ArenaTrade", false);
            var location = Prefab("LocationView", typeof(LocationViewHUD)).GetComponent<LocationViewHUD>();
            location._BindIsUnlocked = true;
            // starSprite is a placeholder made by Prefab's Fill, and it gets the tween here.
            Add<TweenPosition>(location.starSprite.gameObject);
            Add<LabelLanguage>(Prefab("Your Mission", typeof(YourMissionView)).GetComponent<YourMissionView>().timeTitle.gameObject);
            var end = Prefab("EndMissionWindow", typeof(MissionEndWindow)).GetComponent<MissionEndWindow>();
            end.stars = Enumerable.Range(1, 3).Select(i => Add<UISprite>(Child(end.gameObject, "star" + i))).ToArray();
            foreach (var star in end.stars) star.gameObject.SetActive(false);
            Prefab("BuyTrades", typeof(BuyTradesView));
            Prefab("NewTradeCenterDialog", typeof(NewTradeCenterDialog));
            foreach (var name in new[] { "Lead", "WelcomePopup", "StoreView", "RatePopup", "congratulationsDialog", "WelcomeLead", "FacebookDialog",
                "ApproveRegLead", "NewVersionPopupView", "RealLeadPage", "RateUsLeaveDetails" })
                Prefab(name, typeof(LoadView).Assembly.GetType(name));
            LeadForms();
            // The store's slots: four bundles of each kind, each slot's store panel the store itself.
            var store = ((GameObject)Resources.Load("StoreView")).GetComponent<StoreView>();
            // Two kinds with four slots each make eight slots, and each slot's sprite goes into
            // the list for its kind.
            foreach (var kind in new[] { store.PowerUpSprite, store.CoinsSprite })
                for (int i = 1; i <= 4; i++)
                {
                    var slot = Child(kind.gameObject, "slot" + i, typeof(UISprite), typeof(BundelItemView)).GetComponent<BundelItemView>();
                    // Add reuses a UIPanel already on the store, so every slot shares one panel.
                    slot.StorePnl = Add<UIPanel>(store.gameObject);
                    Fill(slot);
                    (kind == store.PowerUpSprite ? store.PowerUpBundle : store.CoinsBundleSprite).Add(slot.GetComponent<UISprite>());
                }
            Prefab("OutOfMoneyPopup", typeof(OutOfMoneyPopupView));
            Prefab("conversionToOpenAcount", typeof(WontDeposit));
            Prefab("coin", typeof(UISprite));
            Prefab("CoinsAnimation", typeof(testCoin));
            Child(Prefab("PopupList", typeof(UISprite), typeof(UIPopupList), typeof(MyPopupListScript)), "label", typeof(UILabel));
            Prefab("RealReadingLocation", typeof(UISprite), typeof(UIButton));
        }

        // The forms' input labels with their hint keys, the lead page's web view and the rate stars.
        static void LeadForms()
        {
            var lead = Loaded<Lead>("Lead");
            // nameLabel already carries a key; phoneLabel gets a LabelLanguage added to hold its
            // key.
            lead.nameLabel.key = "dedNameTip";
            Add<LabelLanguage>(lead.phoneLabel.gameObject).key = "dedPhoneTip";
            lead.PasswordLbl.text = "Password";
            // Each input's label is moved under its group object, so hiding a group also hides its
            // label.
            lead.PasswordLbl.transform.parent = lead.passwordGA.transform;
            // Chained: PrefixphoneLabel is moved first, then phoneLabel goes under the same
            // parent.
            lead.phoneLabel.transform.parent = lead.PrefixphoneLabel.transform.parent = lead.phoneGA.transform;
            lead.nameLabel.transform.parent = lead.nameGO.transform;
            lead.emailLabel.transform.parent = lead.emailGO.transform;
            Child(lead.subTitleLbl.gameObject, "sprite", typeof(UISprite));
            var welcome = Loaded<WelcomeLead>("WelcomeLead");
            welcome.firstNameLabel.key = "WelcomeLeadFirstName";
            welcome.lastNameLabel.key = "WelcomeLeadLastName";
            Add<LabelLanguage>(welcome.phoneLabel.gameObject).key = "dedPhoneTip";
            var details = Loaded<RateUsLeaveDetails>("RateUsLeaveDetails");
            details.nameLabel.key = "dedNameTip";
            Add<LabelLanguage>(details.phoneLabel.gameObject).key = "dedPhoneTip";
            var page = Loaded<RealLeadPage>("RealLeadPage");
            Add<UniWebView>(page.WebViewGO);
            Add<UIWidget>(page.WebViewContainerGO);
            // RatePopup and RateStarPopup are internal to the game: set through their fields.
            var game = typeof(Lead).Assembly;
            var rate = ((GameObject)Resources.Load("RatePopup")).GetComponent(game.GetType("RatePopup"));
            var fills = new List<UISprite>();
            for (int i = 1; i <= 5; i++)
            {
                // Each star holds a fill sprite that starts hidden, with its alpha tween starting
                // from 0.
                var fill = Child(Child(rate.gameObject, "star" + i, game.GetType("RateStarPopup")), "fill", typeof(UISprite), typeof(TweenAlpha));
                fill.GetComponent<TweenAlpha>().from = 0;
                fill.SetActive(false);
                fills.Add(fill.GetComponent<UISprite>());
                var star = fill.transform.parent.GetComponent(game.GetType("RateStarPopup"));
                // Each star gets the fills made so far: star 3 gets the fills of stars 1 to 3, and
                // star 5 gets all five.
                star.GetType().GetField("stars").SetValue(star, fills.ToArray());
            }
            // The popup itself gets all five fills, typed as UIWidget to match its field.
            rate.GetType().GetField("stars").SetValue(rate, fills.ToArray<UIWidget>());
        }

        static T Loaded<T>(string prefab) where T : Component
        {
            return ((GameObject)Resources.Load(prefab)).GetComponent<T>();
        }

        // A trade's graph: GraphView with its line, icon, tweens and panel on one object.
        // The arena's graph has no icon in a strip.
        static void Graph(string name, bool icon = true)
        {
            var go = Prefab(name);
            // Without an icon, GraphIcon is filtered out of the component list.
            foreach (var type in new[] { typeof(GraphView), typeof(LineGenerator), typeof(GraphIcon), typeof(TweenPosition), typeof(TweenRotation), typeof(UIPanel), typeof(TweenScale) }.Where(t => icon || t != typeof(GraphIcon))) Add(go, type);
            var graph = go.GetComponent<GraphView>();
            graph.LineGenerator = go.GetComponent<LineGenerator>();
            graph.GraphIcon = go.GetComponent<GraphIcon>();
            graph._BindIsReady = graph._BindGraphState = graph._BindBetTimer = graph._BindInvestment = graph._BindIsZoomedIn = true;
            go.GetComponent<LineGenerator>().graphLine = Add<NGraphLine>(Child(go, "line"));
            Bet[] bets = { Bet.Up, Bet.Down };
            foreach (var bet in bets)
            {
                // Named buttonBetUp and buttonBetDown after the enum's names; each button knows
                // its bet and its graph.
                var button = Child(go, "buttonBet" + bet, typeof(UIWidget), typeof(TweenScale), typeof(BoxCollider), typeof(UIButton), typeof(ButtonSelectBet));
                button.GetComponent<ButtonSelectBet>().bet = bet;
                button.GetComponent<ButtonSelectBet>().GraphView = graph;
                if (bet == Bet.Up) graph.buttonBetUp = button.GetComponent<UIWidget>(); else graph.buttonBetDown = button.GetComponent<UIWidget>();
            }
            // Its name holds "prefab", so Fill would skip it; it is made here with a collect
            // button.
            graph.betEndPrefab = Child(go, "betEnd", typeof(BetEndWindow));
            Child(graph.betEndPrefab, "collect", typeof(UIButton));
            graph.upDownButtons = Add<UIWidget>(Child(go, "upDownButtons", typeof(BoxCollider)));
            graph.ButonBet = Add<UIWidget>(Child(go, "ButonBet", typeof(TweenPosition)));
            Child(graph.ButonBet.gameObject, "collider", typeof(BoxCollider));
            graph.ButonBetPowerUp = Add<UIWidget>(Child(go, "ButonBetPowerUp", typeof(TweenPosition)));
            Child(graph.ButonBetPowerUp.gameObject, "collider", typeof(BoxCollider));
            var markers = Child(go, "markers");
            graph.spriteUp = Add<UISprite>(Child(markers, "spriteUp"));
            graph.spriteDown = Add<UISprite>(Child(markers, "spriteDown"));
            foreach (var marker in new[] { graph.spriteUp, graph.spriteDown }) Child(marker.gameObject, "label", typeof(UILabel));
            graph.GuidanceGO = Add<UIWidget>(Child(go, "Guidance"));
            Child(graph.GuidanceGO.gameObject, "label", typeof(UILabel));
            Child(graph.GuidanceGO.gameObject, "sprite", typeof(UISprite));
            graph.ExitPowerUpBtn = Child(go, "ExitPowerUpBtn", typeof(TweenScale));
            graph.notAvailableMessage = Child(go, "notAvailableMessage");
            graph.notAvailableLabel = Add<LabelLanguage>(Child(graph.notAvailableMessage, "notAvailableLabel"));
            graph.ArenaTradeCapital = Child(go, "ArenaTradeCapital", typeof(UILabel));
            // Filled after the wiring, over every script on the graph and its children, so only
            // references that are still empty get placeholders.
            foreach (var c in go.GetComponentsInChildren<MonoBehaviour>()) Fill(c);
            // Without a GraphIcon component, Fill gives the GraphView's GraphIcon field a
            // placeholder child of that name, and that child is destroyed here.
            if (!icon) UnityEngine.Object.Destroy(graph.GraphIcon.gameObject);
            // The end window stays hidden until a bet ends.
            graph.betEndPrefab.SetActive(false);
        }

        // ---- building blocks ----

        // A scene root, built inactive; the builder activates it when wired, so Awake sees the fields set.
        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            foreach (var type in components) Add(go, type);
            return go;
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return (T)Add(go, typeof(T));
        }

        // A component, after the ones its RequireComponent names; one already there is reused.
        static Component Add(GameObject go, Type type)
        {
            // Adding a type twice returns the first component, so callers may name a type the
            // object already has.
            var have = go.GetComponent(type);
            if (have != null) return have;
            // RequireComponent types are added first, recursively, so a type's own needs are met
            // before AddComponent.
            foreach (var required in type.GetCustomAttributesData().Where(a => a.AttributeType == typeof(RequireComponent)))
                Add(go, (Type)required.ConstructorArguments[0].Value);
            return go.AddComponent(type);
        }

        // A prefab with the given components, each with placeholders for its empty references.
        // Built as an asset from the start, so no script of it wakes.
        static GameObject Prefab(string name, params Type[] components)
        {
            var go = Host.RegisterPrefab(name);
            foreach (var type in components) Add(go, type);
            foreach (var c in go.GetComponents<MonoBehaviour>()) Fill(c);
            return go;
        }

        /// <summary>What a scene file holds for references left empty here: lists and arrays empty,
        /// strings "", an object or component of the field's type as a child named after the field.
        /// Fields that hold prefabs stay empty; a placeholder's own references get only the values.</summary>
        static void Fill(Component c, bool deep = true)
        {
            // Walks from the concrete class up to MonoBehaviour without including it, so Unity's
            // own fields are left alone.
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    // The same rule Unity's serializer uses: public or SerializeField, and not
                    // NonSerialized. Names holding "prefab" are left empty.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.Name.ToLower().Contains("prefab")) continue;
                    var value = f.GetValue(c);
                    // Unity objects are tested with their own bool, so a destroyed reference
                    // counts as empty; any other non-null value is kept.
                    if (value is UnityEngine.Object o ? o : value != null) continue;
                    var type = f.FieldType;
                    if (type == typeof(string)) f.SetValue(c, "");
                    else if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(type));
                    else if (!deep) continue;
                    else if (type == typeof(GameObject)) f.SetValue(c, Child(c.gameObject, f.Name));
                    else if (type == typeof(Transform)) f.SetValue(c, Child(c.gameObject, f.Name).transform);
                    else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        var blank = Add(Child(c.gameObject, f.Name), type);
                        f.SetValue(c, blank);
                        // One level only: the placeholder's references get empty values but no
                        // objects.
                        if (blank is MonoBehaviour) Fill(blank, false);
                    }
                    // Hint objects start hidden, until the game shows them.
                    if (Hints.Contains(f.Name)) (f.GetValue(c) as GameObject ?? ((Component)f.GetValue(c)).gameObject).SetActive(false);
                }
        }
    }
}
