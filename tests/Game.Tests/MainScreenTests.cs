// Main-screen jobs through the host's scenes: tabs (unlocked by a real level-up), settings, daily bonus, energy, chapter pick, army, run items, starting deck.
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each fact makes its own GameRun and disposes it through using, so no screen state is shared
    /// between facts.
    /// </summary>
    public class MainScreenTests
    {
        /// <summary>
        /// Sixty frames let the first scene and the starting-deck panel come up before any command
        /// is sent.
        /// </summary>
        static GameRun Start()
        {
            var game = new GameRun();
            game.Frames(60);
            return game;
        }

        // Picks two cards through the card popup (the first where the guide points) and starts the run.
        static void PickDeck(GameRun game)
        {
            // Each pair is a command and the frames to wait after it. The order follows guide 101:
            // its bubble, its finger (the first card), confirm, then a second card by its full
            // path, confirm, start, and the bubble of the guide on the map.
            foreach (var (line, frames) in new[] { ("click GuideCanvas/PaoPaoTalk/Mask", 5), ("click GuideFinger(Clone)", 5), ("click UseBtn", 30),
                ("click Canvas/MgrMainUI/SelectGoToWarPanel(Clone)/scrollRect/viewPoint/content/gridActive/骷髅法师/click", 5), ("click UseBtn", 30),
                ("click BtnStart", 120), ("click GuideCanvas/PaoPaoTalk/Mask", 10) })
            {
                // Run returns an empty string when the command went through and an error text when
                // it did not, such as the "no active object" message checked below.
                Assert.Equal("", game.Run(line));
                game.Frames(frames);
            }
        }

        [Fact]
        public void LockedTabSaysSoAndOpenTabSwitchesPage()
        {
            using var game = Start();
            var panel = MgrMainUI.Ins.scrollPanel;
            var talent = panel.lstBtn.Find(b => b.Data.ParamKey == "Talent");
            Assert.True(talent.IsLock);
            // The locked tab is pressed directly through PointerDriver; the hint it shows is read
            // back from the "show" dump.
            PointerDriver.Click(talent.gameObject);
            Assert.Contains("Unlocks at level 3", game.Run("show"));
            int card = panel.lstBtn.FindIndex(b => b.Data.ParamKey == "Equip");
            PointerDriver.Click(panel.lstBtn[card].gameObject);
            game.Frames(90);
            Assert.True(panel.lstBtn[card].selected);
            // A real level-up: 5000 exp, then each reward panel of LevelUpPanel waits for a press.
            game.Run("key U");
            // Each reward panel is dismissed by dragging it onto itself; the loop ends when none
            // is left, or after 40 rounds.
            for (int i = 0; i < 40 && GameObject.Find("ChestRewardPanel(Clone)") != null; i++)
            {
                game.Frames(120);
                game.Run("drag ChestRewardPanel(Clone) ChestRewardPanel(Clone)");
            }
            // One press of U must raise the player to level 10, past the level 3 that locks the
            // talent tab.
            Assert.Equal(10, PlayerData.Instance.Level);
            Assert.False(talent.IsLock);
            game.Run("click PageButton(Clone)#2");
            game.Frames(90);
            Assert.Contains("txtLv: 10", game.Run("show"));
        }

        [Fact]
        public void SettingsLanguageRerendersTexts()
        {
            using var game = Start();
            game.Run("click btnSetting");
            game.Run("click objToggleChinese");
            Assert.Equal("Chinese", GameSettings.SystemLanguage);
            // The text already on screen changes at once, with no reload between the two toggles.
            Assert.Contains("PageButton(Clone)/txtTitle: 地图", game.Run("show"));
            game.Run("click objToggleEnglish");
            Assert.Contains("PageButton(Clone)/txtTitle: Map", game.Run("show"));
        }

        [Fact]
        public void DailyBonusClaimsOnceADayAfterTheArmyGuide()
        {
            using var game = Start();
            PickDeck(game);
            // Guide 304 runs when the army panel closes once the first battle's guide (401) is passed; the bonus can be
            // claimed after it.
            BasePrefData<GuideData>.Instance.PassGuideIds.Add(401);
            game.Run("click btnArmy");
            game.Frames(30);
            game.Run("click CloseBtn");
            game.Frames(30);
            // Closes guide 304's bubble, which would otherwise cover the bonus button.
            game.Run("click GuideCanvas/PaoPaoTalk/Mask");
            game.Frames(10);
            game.Run("click btnDailyBonus");
            string shown = game.Run("show");
            Assert.Contains("WndDailyBonus(Clone)/goGrid/Day7/txtTitle: Day 7", shown);
            Assert.Contains("btnRecv/txtRecv: Claim", shown);
            game.Run("click btnRecv");
            // The first claim must leave exactly 200 gold, LoginNum at 1 and a login date set.
            Assert.Equal(200, PlayerData.Instance.Gold);
            Assert.Equal(1, PlayerData.Instance.LoginNum);
            Assert.True(PlayerData.Instance.LoginDate > 0);
            // After a claim the claim button is no longer active, so a second press fails and gold
            // stays at 200.
            Assert.Contains("no active object named btnRecv", game.Run("click btnRecv"));
            Assert.Equal(200, PlayerData.Instance.Gold);
            // The seventh day claimed: all seven slots show claimed, and the day after starts the repeating rows.
            PlayerData.Instance.LoginNum = 6;
            // Moving the last login back one day makes the next claim count as a new day, here the
            // seventh.
            PlayerData.Instance.LoginDate = CommonFunction.GetIntTime(System.DateTime.Now.AddDays(-1));
            game.Run("click btnClose");
            game.Run("click btnDailyBonus");
            game.Run("click btnRecv");
            Assert.Equal(7, PlayerData.Instance.LoginNum);
            var slots = GameObject.Find("WndDailyBonus(Clone)").GetComponentsInChildren<WndItemDailyBonus>();
            Assert.All(slots, s => Assert.True(s.goRecved.activeSelf));
            PlayerData.Instance.LoginDate = CommonFunction.GetIntTime(System.DateTime.Now.AddDays(-1));
            game.Run("click btnClose");
            game.Run("click btnDailyBonus");
            slots = GameObject.Find("WndDailyBonus(Clone)").GetComponentsInChildren<WndItemDailyBonus>();
            // After all seven are claimed, the next day's window lists the reward ids 22008 to
            // 22014 in its seven slots.
            Assert.Equal(new[] { 22008, 22009, 22010, 22011, 22012, 22013, 22014 }, System.Linq.Enumerable.Select(slots, s => s.RewardId));
        }

        [Fact]
        public void EnergyRefillRefusesTooFewDiamondsAndTheVideoGrants()
        {
            using var game = Start();
            game.Run("click goEnergy");
            game.Run("click btnDiamond");
            // A new player has no diamonds, so the diamond refill is refused with the count shown.
            Assert.Contains("Not enough diamonds (you have 0)", game.Run("show"));
            int energy = PlayerData.Instance.Energy;
            game.Run("click btnVideo");
            game.Frames(2);
            // The video reward lands within two frames and adds 5 energy.
            Assert.Equal(energy + 5, PlayerData.Instance.Energy);
        }

        [Fact]
        public void EnergyEarnedWhileAwayIsAddedOnRestart()
        {
            using var game = Start();
            PlayerData.Instance.Energy = 100;
            // Saved so that the restart reads 100 back as its starting point.
            PlayerData.Instance.Save(false);
            // Ten intervals (60 s each) and a second have passed since the last record.
            GameControl.Instance.EnergyCtrl.LastRecordTime = System.DateTime.Now.AddSeconds(-601);
            game.Restart();
            // 601 s holds ten whole 60 s intervals, so 10 energy is added (100 → 110) and the
            // spare second adds nothing.
            Assert.Equal(110, PlayerData.Instance.Energy);
        }

        [Fact]
        public void EnergyPriceRisesWithEachDiamondBuy()
        {
            using var game = Start();
            PickDeck(game);
            game.Run("click PageButton");
            game.Frames(60);
            // Four presses of the diamond ad leave 160 diamonds.
            for (int i = 0; i < 4; i++) game.Run("click btnDiamondAd");
            Assert.Equal(160, PlayerData.Instance.Diamond);
            game.Run("click PageButton(Clone)#2");
            game.Frames(60);
            game.Run("click goEnergy");
            // Each purchase is confirmed with btnYes. The price goes 50, then 100, then 200,
            // doubling with each buy. 160 − 50 − 100 leaves 10 diamonds.
            foreach (int price in new[] { 50, 100 })
            {
                Assert.Contains("txtDiamondCast: " + price, game.Run("show"));
                game.Run("click btnDiamond");
                game.Run("click btnYes");
            }
            Assert.Equal(10, PlayerData.Instance.Diamond);
            Assert.Equal(300, PlayerData.Instance.Energy);
            // BuyEnergyCount records the two purchases and sets the next price, 200, read just
            // below.
            Assert.Equal(2, PlayerData.Instance.BuyEnergyCount);
            Assert.Contains("txtDiamondCast: 200", game.Run("show"));
        }

        [Fact]
        public void PickingAChapterSpendsEnergyAndLoadsIt()
        {
            using var game = Start();
            game.Run("click btnLevel");
            Assert.Contains("txtChapter: Bone waste", game.Run("show"));
            game.Run("click btnEnter");
            game.Run("click btnYes");
            game.Frames(150);
            // Entering chapter 1 costs 10 energy: 200 → 190, shown against the cap as 190/200.
            Assert.Equal(190, PlayerData.Instance.Energy);
            Assert.Equal(1, BasePrefData<MapRoleData>.Instance.RoleChapter);
            Assert.Contains("txtEnergy: 190/200", game.Run("show"));
        }

        [Fact]
        public void ArmyAndRunItemPanelsOpen()
        {
            using var game = Start();
            game.Run("click btnArmy");
            game.Frames(30);
            Assert.True(AllAliveCardPanel.Instance.gameObject.activeInHierarchy);
            // The army panel lists one item per card, counting both Units and UnitBag.
            Assert.Equal(BasePrefData<FightData>.Instance.Units.Count + BasePrefData<FightData>.Instance.UnitBag.Count, AllAliveCardPanel.Instance.items.Count);
            game.Run("click CloseBtn");
            game.Run("click btnEquip");
            Assert.NotNull(GameObject.Find("BottomExtPanel3(Clone)"));
        }

        [Fact]
        public void StartingDeckRefusesAnEmptyDeck()
        {
            using var game = Start();
            Assert.True(MgrMainUI.Ins.SelectGoToWarPanel.gameObject.activeInHierarchy);
            game.Run("click BtnStart");
            // With no card picked, start is refused and the popped flag stays false.
            Assert.Contains("Pick at least one card", game.Run("show"));
            Assert.False(BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel);
            PickDeck(game);
            Assert.True(BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel);
            Assert.Equal(2, BasePrefData<PrepareWarData>.Instance.PrepareCards.Count);
            // The two picked cards become fight units, split in any way between Units and UnitBag.
            Assert.Equal(2, BasePrefData<FightData>.Instance.Units.Count + BasePrefData<FightData>.Instance.UnitBag.Count);
            Assert.Contains("TxtArmyCount: 2", game.Run("show"));
        }
    }
}
