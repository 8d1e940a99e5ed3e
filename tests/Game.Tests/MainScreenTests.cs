// Main-screen jobs (issue 12) through the host's scenes: tabs, settings, daily bonus, energy, chapter pick, army, run items, starting deck.
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class MainScreenTests
    {
        static GameRun Start()
        {
            var game = new GameRun();
            game.Frames(60);
            return game;
        }

        [Fact]
        public void LockedTabSaysSoAndOpenTabSwitchesPage()
        {
            using var game = Start();
            var panel = MgrMainUI.Ins.scrollPanel;
            var talent = panel.lstBtn.Find(b => b.Data.ParamKey == "Talent");
            Assert.True(talent.IsLock);
            PointerDriver.Click(talent.gameObject);
            Assert.Contains("Unlocks at level 3", game.Run("show"));
            int card = panel.lstBtn.FindIndex(b => b.Data.ParamKey == "Equip");
            PointerDriver.Click(panel.lstBtn[card].gameObject);
            game.Frames(90);
            Assert.True(panel.lstBtn[card].selected);
            BasePrefData<PlayerData>.Instance.Level = 3;
            Messenger<int>.Broadcast("LEVEL_UP_OVER", 3);
            Assert.False(talent.IsLock);
        }

        [Fact]
        public void SettingsLanguageRerendersTexts()
        {
            using var game = Start();
            game.Run("click btnSetting");
            game.Run("click objToggleChinese");
            Assert.Equal("Chinese", GameSettings.SystemLanguage);
            Assert.Contains("txtBattleName_Language: 开始战斗", game.Run("show"));
            game.Run("click objToggleEnglish");
            Assert.Contains("txtBattleName_Language: Start battle", game.Run("show"));
        }

        [Fact]
        public void DailyBonusOpensFromItsButton()
        {
            using var game = Start();
            game.Run("click btnDailyBonus");
            Assert.Contains("WndDailyBonus(Clone)/goGrid/Day7/txtTitle: Day 7", game.Run("show"));
        }

        [Fact]
        public void EnergyRefillRefusesTooFewDiamondsAndTheVideoGrants()
        {
            using var game = Start();
            game.Run("click goEnergy");
            game.Run("click btnDiamond");
            Assert.Contains("Not enough diamonds (you have 0)", game.Run("show"));
            int energy = PlayerData.Instance.Energy;
            game.Run("click btnVideo");
            game.Frames(2);
            Assert.Equal(energy + 5, PlayerData.Instance.Energy);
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
            Assert.Equal(BasePrefData<FightData>.Instance.Units.Count + BasePrefData<FightData>.Instance.UnitBag.Count, AllAliveCardPanel.Instance.items.Count);
            game.Run("click CloseBtn");
            game.Run("click btnEquip");
            Assert.Contains("BottomExtPanel3(Clone)", game.Run("show"));
        }

        [Fact]
        public void StartingDeckRefusesAnEmptyDeck()
        {
            using var game = Start();
            Assert.True(MgrMainUI.Ins.SelectGoToWarPanel.gameObject.activeInHierarchy);
            game.Run("click BtnStart");
            Assert.Contains("Pick at least one card", game.Run("show"));
            Assert.False(BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel);
        }
    }
}
