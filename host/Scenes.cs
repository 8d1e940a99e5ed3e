// The scenes the game's build settings hold, built as their scene files would hold them (no Unity scenes here):
// the root objects and the inspector values the code needs, and nothing more.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.Register(0, "StartGame", BuildStartGame);
            SceneManager.Register(1, "Main", BuildMain);
            SceneManager.Register(2, "Fight", BuildFight);
            SceneManager.RegisterDefault(BuildMap);
        }

        static GameObject Root(string name, string tag = null)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            return go;
        }

        static void BuildStartGame()
        {
            Inspector.Add<StartGame>(Root("StartGame"));
            var singletons = Root("SingletonManager");
            Inspector.Add<SingletonManager>(singletons);
            Inspector.Add<EventReportManager>(singletons);
            var config = Root("GameConfig", "GameConfig");
            Inspector.Add<GameConfig>(config);
            Inspector.Add<FlyingWormConsole3.ConsoleProRemoteServer>(Root("ConsoleProRemoteServer"));
            Inspector.Add<AudioManager>(Root("AudioManager"));
            var loading = Inspector.Add<LoadingCanvas>(Canvas("LoadingCanvas"));
            loading.Panel = Child(loading.gameObject, "Panel", false);
            loading.TxtTitle = Child<TMPro.TextMeshProUGUI>(loading.Panel, "TxtTitle");
            loading.TxtTip = Child<TMPro.TextMeshProUGUI>(loading.Panel, "TxtTip");
            Inspector.Add<TapDBManager>(Root("TapDBManager"));
            Inspector.Add<AdsManager>(Root("AdsManager"));
            var guide = Canvas("GuideCanvas");
            var manager = Inspector.Add<GuideManager>(guide);
            manager.GuideMask = Inspector.Add<GuideMask>(Child(guide, "GuideMask", false));
            // The mask maps its target through its UI camera onto its own canvas: an orthographic camera over the canvas's pixels.
            manager.GuideMask.Canvas = guide.GetComponent<Canvas>();
            var uiCamera = manager.GuideMask.uiCamera = Child<Camera>(manager.GuideMask.gameObject, "uiCamera");
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = Screen.height / 2f;
            uiCamera.transform.localPosition = new Vector3(0, 0, -100);
            manager.PaoPaoTalk = Inspector.Add<PaoPaoTalk>(Child(guide, "PaoPaoTalk", false));
            OnStartGameBuilt?.Invoke(config);
        }

        /// <summary>Called with the GameConfig object once StartGame's objects exist, before their Awake: a tester's
        /// inspector edits of its switches (the scene holds the defaults the code declares).</summary>
        public static System.Action<GameObject> OnStartGameBuilt;

        /// <summary>A root UI canvas with its scaler and raycaster.</summary>
        static GameObject Canvas(string name)
        {
            var go = Root(name);
            go.AddComponent<RectTransform>();
            Inspector.Add<Canvas>(go);
            Inspector.Add<CanvasScaler>(go);
            Inspector.Add<GraphicRaycaster>(go);
            return go;
        }

        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            if (parent.transform is RectTransform) go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        static T Child<T>(GameObject parent, string name) where T : Component => Inspector.Add<T>(Child(parent, name));

        /// <summary>
        /// A part of a scene whose children and values are written in host/Views/&lt;scene&gt;/&lt;name&gt;.json, in the form of a
        /// prefab view; without a file, a plain child carrying T.
        /// </summary>
        static T View<T>(GameObject parent, string scene, string name) where T : Component
        {
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Views", scene, name + ".json");
            if (!System.IO.File.Exists(file)) return Child<T>(parent, name);
            var asset = Inspector.BuildPrefab(Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(file)), null, name);
            var go = Object.Instantiate(asset, parent.transform, false);
            go.name = name;
            return go.GetComponent<T>();
        }

        static void Cameras()
        {
            var main = Root("Main Camera", "MainCamera");
            // The chapter map's view: orthographic, 45 degrees down, so MapManager.SetCamera (z = role z - height) centres the role.
            main.transform.position = new Vector3(0, 20, -20);
            main.transform.rotation = Quaternion.Euler(45, 0, 0);
            Inspector.Add<Camera>(main).orthographic = true;
            Inspector.Add<AudioListener>(main);
            Inspector.Add<Camera>(Root("UICamera", "UI"));
            Inspector.Add<EventSystem>(Root("EventSystem"));
        }

        // Main: the menu (MgrMainUI with its windows and the page scroller) over the chapter map.
        static void BuildMain()
        {
            Cameras();
            var canvas = Canvas("Canvas");
            var mgr = Child<MgrMainUI>(canvas, "MgrMainUI");
            var panel = Child<ScrollPanel>(mgr.gameObject, "scrollPanel");
            mgr.scrollPanel = panel;
            panel.scrollRect = mgr.ScrollRect = Child<ScrollRect>(panel.gameObject, "ScrollRect");
            panel.gridPanel = Child<GridLayoutGroup>(panel.scrollRect.gameObject, "gridPanel");
            panel.gridPanel.cellSize = new Vector2(Screen.width, Screen.height);
            // One row of pages; the scroller's content is the grid that the page listener slides.
            panel.gridPanel.constraint = GridLayoutGroup.Constraint.FixedRowCount;
            panel.gridPanel.constraintCount = 1;
            var grid = (RectTransform)panel.gridPanel.transform;
            grid.sizeDelta = panel.gridPanel.cellSize;
            panel.scrollRect.content = grid;
            panel.tranItemGrid = Child(panel.gameObject, "tranItemGrid").transform;
            panel.goItem = Child(panel.tranItemGrid.gameObject, "PageButton");
            Inspector.Add<ScrollButton>(panel.goItem);
            // The chapter change's fade screen: its Awake needs the image it fades.
            var fade = Child(mgr.gameObject, "UISceneFadeMono", false);
            mgr.UISceneFadeMono = fade.AddComponent<UISceneFadeMono>();
            mgr.UISceneFadeMono.Image = Child<Image>(fade, "Image");
            fade.SetActive(true);
            mgr.wndNewMainMono = View<WndNewMainMono>(mgr.gameObject, "Main", "wndNewMainMono");
            mgr.wndAdShopMono = View<WndAdShopMono>(mgr.gameObject, "Main", "wndAdShopMono");
            mgr.wndCardMono = View<WndCardMono>(mgr.gameObject, "Main", "wndCardMono");
            mgr.wndSkillMono = View<WndSkillMono>(mgr.gameObject, "Main", "wndSkillMono");
            mgr.wndSeasonPassMono = View<WndSeasonPassMono>(mgr.gameObject, "Main", "wndSeasonPassMono");
            mgr.wndTimerTaskMono = View<WndTimerTaskMono>(mgr.gameObject, "Main", "wndTimerTaskMono");
            mgr.wndTalentMono = View<WndTalentMono>(mgr.gameObject, "Main", "wndTalentMono");
            mgr.wndTalentResultMono = View<WndTalentResultMono>(mgr.gameObject, "Main", "wndTalentResultMono");
            mgr.wndNewSettingMono = View<WndNewSettingMono>(mgr.gameObject, "Main", "wndNewSettingMono");
            mgr.wndNewConfirmationMono = View<WndNewConfirmationMono>(mgr.gameObject, "Main", "wndNewConfirmationMono");
            mgr.wndNewHintMono = View<WndHintMono>(mgr.gameObject, "Main", "wndNewHintMono");
            mgr.wndChestRewardMono = View<WndChestRewardMono>(mgr.gameObject, "Main", "wndChestRewardMono");
            mgr.wndSeasonPassUnlockMono = View<WndSeasonPassUnlockMono>(mgr.gameObject, "Main", "wndSeasonPassUnlockMono");
            mgr.wndRewardInfoMono = View<WndRewardInfoMono>(mgr.gameObject, "Main", "wndRewardInfoMono");
            mgr.wndToutorialMono = View<WndToutorialMono>(mgr.gameObject, "Main", "wndToutorialMono");
            mgr.wndReturnGameMono = View<WndReturnGameMono>(mgr.gameObject, "Main", "wndReturnGameMono");
            mgr.wndCurrencyExchangeMono = View<WndCurrencyExchangeMono>(mgr.gameObject, "Main", "wndCurrencyExchangeMono");
            // The shop's btnPurchase opens the purchase window (its onClick, bound in the scene); the store stand-in sells nothing.
            var purchase = mgr.wndAdShopMono.GetComponentInChildren<WndPurchase>(true);
            mgr.wndAdShopMono.transform.Find("btnPurchase").GetComponent<Button>().onClick.AddListener(purchase.OnOpen);
            Inspector.Add<UnityIAPManeger>(Root("UnityIAPManeger"));
            // The pages of the main scroller, in order: ParamKey is the GlobalSetting key of its open level. The scroller
            // opens on its middle page (ScrollPanel.Init) and ScrollListener.SetCurIndex takes page 2 for the map, so the
            // hub is page 2 of five; the guides find the card page by "equip" and the talent page by "Talent". The
            // season pass opens from the hub's button.
            panel.ItemData = new List<ScrollPanelItem>
            {
                Page(0, 2401, mgr.wndAdShopMono, "Shop"),
                Page(1, 2402, mgr.wndCardMono, "Equip"),
                Page(2, 2403, mgr.wndNewMainMono, "Map"),
                Page(3, 2404, mgr.wndSkillMono, "Skill"),
                Page(4, 2407, mgr.wndTalentMono, "Talent"),
            };
            var map = Inspector.Add<MapManager>(Root("MapManager"));
            map.MapRoot = Child(map.gameObject, "MapRoot").transform;
            map.RoleWalkLineMono = View<RoleWalkLineMono>(map.gameObject, "Main", "RoleWalkLineMono");
            map.InitGoGo = true;
            Inspector.Add<MgrUIText>(Root("MgrUIText"));
            Inspector.Add<TimerSystem>(Root("TimerSystem"));
            // The pool loads the lobby effects too, and the card items of the menu return their models to it.
            Inspector.Add<GamePool>(Root("GamePool")).PoolObjStay = Root("PoolObjStay").transform;
        }

        /// <summary>
        /// A page of the scroller: the window is the grid's cell and its content sits under one root that the scroller
        /// hides while the page is off screen (ScrollViewOptimizer_H), so the cell keeps its place in the grid's layout.
        /// </summary>
        static ScrollPanelItem Page(int order, int titleId, BaseMono mono, string key)
        {
            var root = Child(mono.gameObject, "PageRoot");
            var content = new List<Transform>();
            foreach (Transform child in mono.transform) if (child != root.transform) content.Add(child);
            foreach (var child in content) child.SetParent(root.transform, false);
            return new ScrollPanelItem { order = order, TitleId = titleId, WndMono = mono, WndMonoRoot = root, ParamKey = key };
        }

        // Fight: the battle UI (FightSceneUI with its panels), the grid mode, pools, timers, the cameras and the hp canvas.
        static void BuildFight()
        {
            var main = Root("Main Camera", "MainCamera");
            main.transform.position = new Vector3(-1.6f, 50, 0);
            main.transform.rotation = Quaternion.Euler(90, -90, 0);
            var camera = Inspector.Add<Camera>(main);
            camera.orthographic = true;
            camera.orthographicSize = 22;
            Inspector.Add<AudioListener>(main);
            Inspector.Add<GameCamera>(main).shake_T = Child(main, "shake_T").transform;
            Inspector.Add<Camera>(Root("UICamera", "UI"));
            Inspector.Add<EventSystem>(Root("EventSystem"));
            var hpCanvas = Canvas("FightHpCanvas");
            hpCanvas.tag = "FightHpCanvas";
            var hpRoot = Child(hpCanvas, "FightHpRoot");
            hpRoot.tag = "FightHpRoot";
            // The fight-test tool's floating damage numbers, placed in the hp canvas's space.
            Child<FloatingBloodManager>(hpCanvas, "FloatingBloodManager");
            var canvas = Canvas("FightCanvas");
            var ui = Child<FightSceneUI>(canvas, "FightSceneUI");
            ui.canvas = canvas.GetComponent<Canvas>();
            ui.hpUIRoot = hpRoot;
            ui.StarUIRoot = Child(canvas, "StarUIRoot").transform;
            ui.wndHintMono = View<WndHintMono>(canvas, "Fight", "wndHintMono");
            ui.WndEventMono = View<WndEventMono>(canvas, "Fight", "WndEventMono");
            // The event panels (normal, chest, card operation) open on their own, outside the closed choice window.
            ui.WndEventMono.eventDetails = View<RectTransform>(canvas, "Fight", "eventDetails").GetComponentsInChildren<EventDetailBase>(true);
            ui.console = View<CombatConsole>(canvas, "Fight", "console");
            ui.recruitPanel = View<RecruitPanel>(canvas, "Fight", "recruitPanel");
            ui.resultPanel = View<ResultPanel>(canvas, "Fight", "resultPanel");
            // The dialog opens through its Show only: the scene holds it closed.
            ui.confirmPanel = Inspector.Add<ConfirmPanel>(Child(canvas, "confirmPanel", false));
            // The starting-team window opens through its OnOpen only: the scene holds it closed.
            ui.initialTeam = Inspector.Add<InitialTeam>(Child(ui.gameObject, "initialTeam", false));
            ui.speedSetting = Child<Dropdown>(canvas, "speedSetting");
            ui.unTouchMask = Child(canvas, "unTouchMask", false);
            var mode = Inspector.Add<GameMode_GridBattle>(Root("GameMode_GridBattle"));
            Child(mode.gameObject, "GirdRoot");
            Inspector.Add<GamePool>(Root("GamePool")).PoolObjStay = Root("PoolObjStay").transform;
            Inspector.Add<TimerSystem>(Root("TimerSystem"));
            Inspector.Add<GlobalRunningDataManager>(Root("GlobalRunningDataManager"));
        }

        // A battle map (LevelConfigData.Res, S1..S13), loaded additively over Fight: its camera, bounds and ground.
        static void BuildMap(string name)
        {
            Inspector.Add<Camera>(Root("MapCamera")).orthographic = true;
            var map = Root(name);
            map.transform.localScale = new Vector3(40, 1, 30);
            Inspector.Add<MapBoundManager>(map);
            Inspector.Add<MapControler>(map);
            var walk = Inspector.Add<WalkArea>(map);
            walk.area = new Vector3(40, 1, 30);
            var ground = Child(map, "Ground");
            ground.layer = LayerMask.NameToLayer("Ground");
            ground.transform.localPosition = new Vector3(0, -0.5f, 0);
            Inspector.Add<BoxCollider>(ground).size = Vector3.one;
        }
    }
}
