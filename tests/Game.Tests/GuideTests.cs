// Config-driven guides (GuideManager, GuideConfig.json): a new player's guides shown, clicked through and saved.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GuideTests
    {
        const string Bubble = "GuideCanvas/PaoPaoTalk/Mask";

        static GameRun NewPlayer()
        {
            var game = new GameRun();
            game.Frames(60);
            return game;
        }

        /// <summary>The text of the bubble while it is on screen (it slides out of view when closed).</summary>
        static string BubbleText()
        {
            var talk = GuideManager.Instance.PaoPaoTalk;
            return talk.gameObject.activeInHierarchy && talk.Mask.gameObject.activeInHierarchy ? talk.TxtContent.text : null;
        }

        /// <summary>Guide 101 on the starting deck: its bubble, then the card under the finger.</summary>
        static void PassDeckGuide(GameRun game)
        {
            game.Run("click " + Bubble);
            game.Frames(30);
            game.Run("click GuideFinger(Clone)");
            game.Frames(30);
        }

        /// <summary>The hero walks to a free tile ahead.</summary>
        static void WalkAhead(GameRun game)
        {
            var role = BasePrefData<MapRoleData>.Instance.RolePos;
            var tile = MapManager.Instance.Items.Find(i => i.MapGridData.Base.Active && i.GetIndex().y == role.y + 1 && i.MapGridData.Base.BType != MapElemBaseType.Sea
                && i.MapGridData.GetData(MapElemType.MapElemEventData) == null && i.MapGridData.GetData(MapElemType.MapElemObstacleData) == null);
            game.Run("click " + tile.name);
            game.Frames(300);
            Assert.Equal(tile.GetIndex(), BasePrefData<MapRoleData>.Instance.RolePos);
        }

        static int[] Passed() => BasePrefData<GuideData>.Instance.PassGuideIds.ToArray();

        [Fact]
        public void NewPlayersGuidesAreShownClickedThroughAndSaved()
        {
            using var game = NewPlayer();
            // 101 on the starting deck: a bubble, then the first card of the grid under the mask.
            Assert.Equal("Pick the cards you take to war, then set out!", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            Assert.Equal("Tap this card to add it to your team.", BubbleText());
            Assert.True(GuideManager.Instance.GuideMask.gameObject.activeSelf);
            var finger = GameObject.Find("GuideFinger(Clone)");
            Assert.Equal(new GuideFlag[] { finger.transform.parent.GetComponent<GuideFlag>() }, GuideFlag.FindGuideFlag(109, 0));
            game.Run("click GuideFinger(Clone)");
            game.Frames(30);
            Assert.False(GuideManager.Instance.GuideMask.gameObject.activeSelf);
            Assert.Equal(new[] { 101 }, Passed());

            // 301 after the deck is confirmed; 302 after the first walk (to a free tile ahead).
            game.Run("click UseBtn");
            game.Run("click BtnStart");
            game.Frames(200);
            Assert.Equal("Tap a tile ahead to walk.", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            WalkAhead(game);
            Assert.Equal("Each step costs 1 energy.", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            Assert.Null(BubbleText());

            Assert.Equal(new[] { 101, 301, 302 }, Passed());

            // The next start: none of those again; the main screen's guide 102 leads to the cards page (flag 103/1).
            game.Restart();
            Assert.Equal("The buttons below switch pages.", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            Assert.Equal("Tap here to open your cards.", BubbleText());
            var page = GameObject.Find("GuideFinger(Clone)").transform.parent;
            Assert.Equal("Equip", page.GetComponent<ScrollButton>().Data.ParamKey);
            Assert.Equal(GuideUIFlag.MainSubUI, page.GetComponent<GuideFlag>().FlagLargeId);
            game.Run("click GuideFinger(Clone)");
            game.Frames(30);
            Assert.Equal("Cards level up here once you have enough copies.", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            Assert.False(GuideManager.Instance.IsGuiding());
            Assert.Equal(new[] { 101, 301, 302, 102 }, Passed());

            game.Restart();
            Assert.False(GuideManager.Instance.IsGuiding());
            Assert.Null(BubbleText());
        }

        [Fact]
        public void QuittingDuringTheWalkGuideStillLeavesTheNextGuides()
        {
            using var game = NewPlayer();
            PassDeckGuide(game);
            game.Run("click UseBtn");
            game.Run("click BtnStart");
            game.Frames(200);
            Assert.Equal("Tap a tile ahead to walk.", BubbleText());

            // Quit with 301 up: the deck panel that asks for it does not come back, and the next guides go on.
            game.Restart();
            Assert.Null(BubbleText());
            WalkAhead(game);
            Assert.Equal("Each step costs 1 energy.", BubbleText());
            game.Run("click " + Bubble);
            game.Frames(30);
            game.Restart();
            Assert.Equal("The buttons below switch pages.", BubbleText());
        }

        [Fact]
        public void PassedGuideIsNotShownAgain()
        {
            using var game = NewPlayer();
            PassDeckGuide(game);
            Assert.Contains(101, Passed());

            // The deck was not confirmed: the starting-deck panel opens again and asks for 101, which stays passed.
            game.Restart();
            Assert.True(MgrMainUI.Ins.SelectGoToWarPanel.gameObject.activeInHierarchy);
            Assert.False(GuideManager.Instance.IsGuiding());
            Assert.Null(BubbleText());
            GuideManager.Instance.TriggerLargeGuide(101);
            game.Frames(30);
            Assert.False(GuideManager.Instance.IsGuiding());

            // A guide whose PassCondition is not passed waits; with the switch off every guide counts as passed.
            GuideManager.Instance.TriggerLargeGuide(102);
            game.Frames(30);
            Assert.False(GuideManager.Instance.IsGuiding());
            GameConfig.Instance.引导开关 = false;
            Assert.True(GuideManager.Instance.PassedLargeGuide(303));
            GuideManager.Instance.TriggerLargeGuide(303);
            game.Frames(30);
            Assert.False(GuideManager.Instance.IsGuiding());
            GameConfig.Instance.引导开关 = true;
            GuideManager.Instance.TriggerLargeGuide(303);
            game.Frames(30);
            Assert.Equal("Choose one of the three cards.", BubbleText());
        }
    }
}
