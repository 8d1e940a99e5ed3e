// A unit sent by the game's AI states walks through AIPath, and the chapter window's
// LoopListView2 builds its rows through the game's own callback.
using Pathfinding;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit makes a new instance of this class for each fact and calls Dispose after it, so
    /// GameData.End runs once after every test here, whether or not that test called
    /// GameData.Begin.
    /// </summary>
    public class LibraryTests : System.IDisposable
    {
        public void Dispose() => GameData.End();

        [Fact]
        public void UnitWalksToItsDestinationAndStopsWhenTheStateSaysSo()
        {
            EngineLoop.Reset();
            // The unit is built by hand: an AIPath as its agent and an Animator whose Move flag
            // the states set and clear.
            var unit = new GameObject("Unit").AddComponent<Unit>();
            unit.agent = unit.gameObject.AddComponent<AIPath>();
            unit.animator = unit.gameObject.AddComponent<Animator>();
            unit.MoveSpeed = 4;
            var dest = new Vector3(0, 0, 10);

            new AIState_Stroll(null).OnEnter(unit);
            unit.SetDestination(dest);
            // At MoveSpeed 4, ten frames landing near z = 2 means each stepped frame moves the
            // loop on by about 0.05 s (4 × 10 × 0.05 = 2).
            EngineLoop.Frames(10);
            Assert.InRange(unit.transform.position.z, 1.9f, 2.1f);
            // The unit must face +z to within one degree and have Move set while it walks.
            Assert.True(Vector3.Angle(unit.transform.forward, Vector3.forward) < 1 && unit.animator.GetBool(AnimationHash.Move));

            // Entering the stand state stops the walk at once: the position held here must not
            // change over the next five frames, and Move is cleared.
            new AIState_Stand(null).OnEnter(unit);
            Vector3 held = unit.transform.position;
            EngineLoop.Frames(5);
            Assert.Equal(held, unit.transform.position);
            Assert.False(unit.animator.GetBool(AnimationHash.Move));

            // Strolling with no walk area keeps it where it is until a destination is set again.
            new AIState_Stroll(null).OnEnter(unit);
            EngineLoop.Frames(5);
            Assert.Equal(held, unit.transform.position);
            unit.SetDestination(dest);
            // From about z = 2, sixty frames at the same rate cover up to 12 units, more than the
            // 8 left to the destination.
            EngineLoop.Frames(60);
            Vector3 arrived = unit.transform.position;
            // Arrival counts once the unit is within the agent's endReachedDistance, with 0.01 of
            // slack for float error.
            Assert.InRange(Vector3.Distance(arrived, dest), 0, unit.agent.endReachedDistance + 0.01f);
            EngineLoop.Frames(5);
            Assert.Equal(arrived, unit.transform.position);
        }

        /// <summary>
        /// A UI child with a RectTransform; SetParent with false keeps its local values, and a null
        /// parent leaves it at the scene root.
        /// </summary>
        static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        [Fact]
        public void SelectLevelListMakesOneRowPerChapterThroughItsCallback()
        {
            GameData.Begin();
            // The holder is made inactive before the component is added, so Unity does not run the
            // SingletonManager's Awake.
            var holder = new GameObject("SingletonManager");
            holder.SetActive(false);
            SingletonManager.Ins = holder.AddComponent<SingletonManager>();
            var main = new GameObject("MgrMainUI").AddComponent<MgrMainUI>();
            main.topPanelCg = main.gameObject.AddComponent<CanvasGroup>();
            main.wndNewMainMono = new GameObject("Main").AddComponent<WndNewMainMono>();
            main.wndNewMainMono.root = main.wndNewMainMono.gameObject.AddComponent<CanvasGroup>();
            main.gameObject.SetActive(false);

            var wnd = Child(null, "WndSelectLevel");
            var mono = Inspector.Add<WndSelectLevelMono>(wnd);
            var listGo = Child(wnd.transform, "LoopListView");
            var scroll = listGo.AddComponent<ScrollRect>();
            scroll.content = (RectTransform)Child(listGo.transform, "Content").transform;
            mono.LoopListView = listGo.AddComponent<LoopListView2>();
            // This row is the template the list copies; the checks below expect it hidden and
            // every shown row to be a separate object.
            var row = Inspector.Add<WndItemCharpterMono>(Child(scroll.content, "ItemLevel"));
            row.tranRewards = Child(row.transform, "Rewards").transform;
            row.rewardMono = Inspector.Add<WndItemRewardMono>(Child(row.tranRewards, "Reward"));
            // Runs after the last Inspector.Add and before OnInit uses the window's components.
            Inspector.FillPending();
            // Only chapter 1 is reached, so only rows with Level 1 or lower show their enter
            // button.
            BasePrefData<MapRoleData>.Instance.RoleMaxChapter = 1;

            WndSelectLevel.Instance.OnInit(mono);
            WndSelectLevel.Instance.OnOpen();

            var levels = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.refList;
            Assert.True(levels.Count >= 2);
            Assert.Equal(levels.Count, mono.LoopListView.ShownItemCount);
            Assert.False(row.gameObject.activeSelf);
            for (int i = 0; i < levels.Count; i++)
            {
                var item = mono.LoopListView.GetShownItemByIndex(i).GetComponent<WndItemCharpterMono>();
                Assert.NotSame(row, item);
                Assert.Same(scroll.content, item.transform.parent);
                Assert.Equal(levels[i].LocalName, item.txtChapter.text);
                // With at least two levels, the rows hold both cases, the enter button shown and
                // hidden.
                Assert.Equal(levels[i].Level <= 1, item.btnEnter.activeSelf);
            }
            WndSelectLevel.Instance.OnClose();
        }
    }
}
