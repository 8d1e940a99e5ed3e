// The stage map's nodes inside a battle (fight, campfire, graveyard, chest and caravan events) and the player's
// level-up rewards, through the host's scenes.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class StageTests
    {
        static FightData Fight => BasePrefData<FightData>.Instance;
        static WndStage Stage => BaseWndSingleton<WndStage, WndStageMono>.Instance;

        /// <summary>A new player with two monster cards taken to war, in the battle of the chapter's first monster tile
        /// (as BattleTests enters it), the stage map open.</summary>
        static GameRun InBattle()
        {
            var game = GameRun.NewPlayer(GameRun.Monster(1), GameRun.Monster(2));
            game.EnterBattleFromMonsterTile(30);
            return game;
        }

        /// <summary>The run reaches this day: its nodes are the pickable ones; the first is made of this type.</summary>
        static StageBtn NodeOfDay(int day, int type)
        {
            Fight.Day = day;
            var btn = Stage.mono.items.Single(f => f.Day == day).Items[0];
            btn.StageConfigData.StageType = type;
            Stage.UpdateUI();
            return btn;
        }

        /// <summary>Taps the node's icon and lets the position flag walk to it.</summary>
        static void Pick(GameRun game, StageBtn btn)
        {
            Assert.True(PointerDriver.Click(btn.GetBtnObj()));
            game.Frames(80);
        }

        [Fact]
        public void StageNodesShowTheirDayAndRouteToFightCampfireGraveyardAndEvents()
        {
            using var game = InBattle();
            Assert.True(Stage.enableClickBtn);
            // Day 9 always holds chests, day 15 campfires; the labels name the node types.
            var day9 = Stage.mono.items.Single(f => f.Day == 9).Items;
            Assert.All(day9, b => Assert.Equal((int)StageType.Chest, b.StageConfigData.StageType));
            Assert.All(day9, b => Assert.Equal("Chest", b.Text_StageId.text));
            Assert.All(Stage.mono.items.Single(f => f.Day == 15).Items, b => Assert.Equal("Campfire", b.Text_StageId.text));

            // A graveyard with a fallen footman: the cemetery opens to choose, the revive is confirmed, the footman is back.
            var footman = Fight.Units.Single(u => u.Id == 1);
            Fight.Units.Remove(footman);
            Fight.UnitCemeterys.Add(footman);
            var grave = NodeOfDay(3, (int)StageType.Cemetery);
            Assert.Equal("Graveyard", grave.Text_StageId.text);
            Pick(game, grave);
            Assert.Contains(grave.StageConfigData.Id, Fight.FinishedStageIds);
            var cemetery = BaseWndSingleton<WndCemetery, WndCemeteryMono>.Instance;
            Assert.True(cemetery.selectToAlive);
            var card = cemetery.mono.Content.GetComponentsInChildren<BaseCardItemGlobal>().Single();
            Assert.True(PointerDriver.Click(card.click));
            Assert.Equal("", game.Run("click BtnOk"));
            game.Frames(20);
            Assert.Empty(Fight.UnitCemeterys);
            Assert.Contains(Fight.Units.Concat(Fight.UnitBag), u => u.UId == footman.UId);
            Assert.Equal(4, Fight.Day);

            // A chest (events 6-8): the chest's cards are claimed into the team or bag (two alike merge into one).
            Pick(game, NodeOfDay(Fight.Day, (int)StageType.Chest));
            var chest = FightSceneUI.Ins.WndEventMono.eventDetails.OfType<Ed_UnitChest>().Single();
            Assert.True(chest.gameObject.activeSelf);
            game.Frames(200);
            var offered = chest.GetComponentsInChildren<BaseCardItem>().Select(i => i.Unit.Id).ToList();
            Assert.NotEmpty(offered);
            Assert.True(PointerDriver.Click(chest.btnConfirm));
            game.Frames(20);
            Assert.All(offered, id => Assert.Contains(Fight.Units.Concat(Fight.UnitBag), u => u.Id == id));

            // A caravan (events 2, 4, 5) opens the card operation over the team; a campfire opens its window.
            Pick(game, NodeOfDay(Fight.Day, (int)StageType.Business));
            Assert.True(FightSceneUI.Ins.WndEventMono.eventDetails.OfType<Ed_UnitOperation>().Single().gameObject.activeSelf);
            // Later days: a run there with no node picked yet (a picked node's day only leads to its linked nodes).
            Fight.FinishedStageIds.Clear();
            Pick(game, NodeOfDay(15, (int)StageType.Fire));
            Assert.Contains("WndFire(Clone)/Text_Btn1: ", game.Run("show"));

            // A fight node of the day goes to the pre-battle panel and closes the map.
            Fight.FinishedStageIds.Clear();
            Pick(game, NodeOfDay(16, (int)StageType.Fight));
            Assert.True(GameModel.Instance.Fighting);
            Assert.True(FightSceneUI.Ins.recruitPanel.PreBattlePanel.gameObject.activeSelf);
        }

        [Fact]
        public void NormalEventsGiveCoinsOrABuffAndTheUpgradeEventRaisesAStar()
        {
            using var game = InBattle();
            var events = BaseWndSingleton<WndEvent, WndEventMono>.Instance;
            // The coin event goes through FightSceneUI.ProcessingCoin (which only refreshes the console) and adds no buff.
            events.Excute((int)LevelEventType.Coin_1, null);
            Assert.Empty(Fight.Buffs);
            events.Excute((int)LevelEventType.Recruit_FreeTwice, null);
            game.Frames(10);
            Assert.Equal(new[] { LevelEventType.Recruit_FreeTwice }, Fight.Buffs);

            // The upgrade event over the team (the army panel is closed in a battle, so its effect is not shown).
            events.Excute((int)LevelEventType.Unit_Upgrade, null);
            var card = FightSceneUI.Ins.WndEventMono.eventDetails.OfType<Ed_UnitOperation>().Single().GetComponentsInChildren<BaseCardItemGlobal>().First();
            Assert.True(PointerDriver.Click(card.click));
            Assert.Equal("", game.Run("click BtnOk"));
            game.Frames(20);
            Assert.Equal(2, Fight.Units.Single(u => u.UId == card.Unit.UId).Star);
        }

        [Fact]
        public void TheUKeysExpRaisesTheLevelAndEachLevelUpRewardIsGrantedOnItsTap()
        {
            using var game = new GameRun();
            game.Frames(60);
            var player = BasePrefData<PlayerData>.Instance;
            long diamond = player.Diamond, gold = player.Gold;
            Assert.Equal("", game.Run("key U"));
            game.Frames(120);
            Assert.True(player.Level > 1);
            Assert.Contains("LevelUpPanel(Clone)/TxtLv: 2", game.Run("show"));
            // Level 1's rewards "2|3" play from the end: reward 3, then reward 2, each granted when the panel is tapped.
            var first = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(3);
            Assert.Equal(diamond, player.Diamond);
            Assert.Equal("", game.Run("drag TxtAddNum TxtAddNum"));
            game.Frames(120);
            Assert.Equal(int.Parse(first.RewardParam.Split('_')[0]), first.RewardType == (int)RewardType.Diamond ? player.Diamond - diamond : player.Gold - gold);
            Assert.Contains("LevelUpPanel(Clone)/TxtLv: 2", game.Run("show"));
        }

        [Fact]
        public void ExpPastTheLastLevelRowIsKeptAndThePanelCloses()
        {
            using var game = new GameRun();
            game.Frames(60);
            var player = BasePrefData<PlayerData>.Instance;
            player.Level = 30; player.Exp = 0; player.Save();
            Assert.Equal("", game.Run("key U"));
            game.Frames(120);
            Assert.Equal(31, player.Level);
            Assert.False(LevelUpPanel.OpeningLevelUpPanel);
            Assert.Contains("txtLv: 31", game.Run("show"));
            int exp = player.Exp;
            Assert.Equal("", game.Run("key U"));
            game.Frames(10);
            Assert.True(player.Exp > exp);
            game.Restart();
            Assert.Equal((31, player.Exp), (BasePrefData<PlayerData>.Instance.Level, BasePrefData<PlayerData>.Instance.Exp));
        }
    }
}
