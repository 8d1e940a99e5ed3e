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
            Inspector.Add<GameConfig>(Root("GameConfig", "GameConfig"));
            Inspector.Add<AudioManager>(Root("AudioManager"));
            Inspector.Add<LoadingCanvas>(Root("LoadingCanvas"));
            Inspector.Add<TapDBManager>(Root("TapDBManager"));
            Inspector.Add<AdsManager>(Root("AdsManager"));
            var guide = Canvas("GuideCanvas");
            var manager = Inspector.Add<GuideManager>(guide);
            manager.GuideMask = Inspector.Add<GuideMask>(Child(guide, "GuideMask", false));
            manager.PaoPaoTalk = Inspector.Add<PaoPaoTalk>(Child(guide, "PaoPaoTalk", false));
        }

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
            main.transform.position = new Vector3(0, 20, -12);
            main.transform.rotation = Quaternion.Euler(55, 0, 0);
            Inspector.Add<Camera>(main);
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
            panel.tranItemGrid = Child(panel.gameObject, "tranItemGrid").transform;
            panel.goItem = Child(panel.tranItemGrid.gameObject, "PageButton");
            Inspector.Add<ScrollButton>(panel.goItem);
            mgr.wndNewMainMono = View<WndNewMainMono>(mgr.gameObject, "Main", "wndNewMainMono");
            mgr.wndAdShopMono = View<WndAdShopMono>(mgr.gameObject, "Main", "wndAdShopMono");
            mgr.wndCardMono = View<WndCardMono>(mgr.gameObject, "Main", "wndCardMono");
            mgr.wndSkillMono = View<WndSkillMono>(mgr.gameObject, "Main", "wndSkillMono");
            mgr.wndSeasonPassMono = View<WndSeasonPassMono>(mgr.gameObject, "Main", "wndSeasonPassMono");
            mgr.wndTimerTaskMono = View<WndTimerTaskMono>(mgr.gameObject, "Main", "wndTimerTaskMono");
            var talent = View<WndTalentMono>(mgr.gameObject, "Main", "wndTalentMono");
            mgr.wndNewSettingMono = View<WndNewSettingMono>(mgr.gameObject, "Main", "wndNewSettingMono");
            mgr.wndNewConfirmationMono = View<WndNewConfirmationMono>(mgr.gameObject, "Main", "wndNewConfirmationMono");
            mgr.wndNewHintMono = View<WndHintMono>(mgr.gameObject, "Main", "wndNewHintMono");
            mgr.wndChestRewardMono = View<WndChestRewardMono>(mgr.gameObject, "Main", "wndChestRewardMono");
            mgr.wndSeasonPassUnlockMono = View<WndSeasonPassUnlockMono>(mgr.gameObject, "Main", "wndSeasonPassUnlockMono");
            mgr.wndRewardInfoMono = View<WndRewardInfoMono>(mgr.gameObject, "Main", "wndRewardInfoMono");
            mgr.wndToutorialMono = View<WndToutorialMono>(mgr.gameObject, "Main", "wndToutorialMono");
            mgr.wndReturnGameMono = View<WndReturnGameMono>(mgr.gameObject, "Main", "wndReturnGameMono");
            mgr.wndCurrencyExchangeMono = View<WndCurrencyExchangeMono>(mgr.gameObject, "Main", "wndCurrencyExchangeMono");
            // The pages of the main scroller, in order: ParamKey is the GlobalSetting key of its open level.
            panel.ItemData = new List<ScrollPanelItem>
            {
                Page(0, 2401, mgr.wndAdShopMono, "Shop"),
                Page(1, 2402, mgr.wndCardMono, "Card"),
                Page(2, 2403, mgr.wndNewMainMono, "Map"),
                Page(3, 2404, mgr.wndSkillMono, "Skill"),
                Page(4, 2405, mgr.wndSeasonPassMono, "SeasonPass"),
                Page(5, 2406, mgr.wndTimerTaskMono, "Task"),
                Page(6, 2407, talent, "Talent"),
            };
            var map = Inspector.Add<MapManager>(Root("MapManager"));
            map.MapRoot = Child(map.gameObject, "MapRoot").transform;
            map.InitGoGo = true;
            Inspector.Add<MgrUIText>(Root("MgrUIText"));
            Inspector.Add<TimerSystem>(Root("TimerSystem"));
        }

        static ScrollPanelItem Page(int order, int titleId, BaseMono mono, string key)
            => new ScrollPanelItem { order = order, TitleId = titleId, WndMono = mono, WndMonoRoot = mono.gameObject, ParamKey = key };

        static void BuildFight()
        {
        }
    }
}
