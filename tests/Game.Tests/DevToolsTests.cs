// The developer switches (GameConfig, set on the StartGame scene's object as the inspector would), the hotkeys through
// the host's `key`, the log helpers and the fight-test window; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class DevToolsTests : IDisposable
    {
        static PlayerData Player => BasePrefData<PlayerData>.Instance;

        /// <summary>The saved-data singletons outlive a test's save file in this process: each start reads its own
        /// save, and none of this class's saves is left behind for the next test.</summary>
        static void ForgetSavedData()
        {
            foreach (var t in typeof(PlayerData).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(BasePrefData<>)))
                t.BaseType.GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose() => ForgetSavedData();

        /// <summary>
        /// Starts the game with the tester's values set on the GameConfig object once StartGame's objects exist, before
        /// their Awake (the scene's defaults are the code's), and runs the frames until Main is up.
        /// </summary>
        static GameRun Start(Action<GameConfig> set, int frames = 5, string save = null)
        {
            ForgetSavedData();
            Host.Scenes.OnStartGameBuilt = go => set(go.GetComponent<GameConfig>());
            try
            {
                var game = new GameRun();
                // A restart: the same save file as an earlier start (nothing reads the save before the first frame).
                if (save != null) PlayerPrefs.UseFile(save);
                game.Frames(frames);
                return game;
            }
            finally { Host.Scenes.OnStartGameBuilt = null; }
        }

        /// <summary>Every line logged while the action runs.</summary>
        static List<string> Logs(Action action)
        {
            var lines = new List<string>();
            Action<LogType, string> add = (type, text) => lines.Add(text);
            Debug.Logged += add;
            try { action(); }
            finally { Debug.Logged -= add; }
            return lines;
        }

        [Fact]
        public void TheSceneHoldsTheDefaultsTheCodeDeclares()
        {
            using var game = Start(c => { });
            var config = GameConfig.Instance;
            Assert.True(config.引导开关);
            Assert.False(config.无限体力 || config.卡牌全解锁 || config.战斗测试工具 || config.双方无敌 || config.随机战斗地图);
            Assert.Equal(0, config.测试金币 + config.测试宝石 + config.指定天数);
            Assert.Equal("", config.战斗初始卡组);
        }

        /// <summary>Two starts on one save: the first as a player left it, the second with the tester's values.</summary>
        static GameRun Restart(Action<PlayerData> play, Action<GameConfig> set, string save)
        {
            using (Start(c => { }, 5, save)) { play(Player); Player.Save(); }
            return Start(set, 5, save);
        }

        static string NewSave() => System.IO.Path.Combine(System.IO.Path.GetTempPath(), "devtools-" + Guid.NewGuid().ToString("N") + ".json");

        [Fact]
        public void TestGoldAndDiamondsOverwriteTheSaveOnEachLaunch()
        {
            string save = NewSave();
            using (var game = Restart(p => { p.Gold = 5; p.Diamond = 6; }, c => { c.测试金币 = 777; c.测试宝石 = 55; }, save))
            {
                Assert.Equal(777, Player.Gold);
                Assert.Equal(55, Player.Diamond);
            }
            System.IO.File.Delete(save);
        }

        [Fact]
        public void NewAccountGoldAndDiamondsOnlyOnTheFirstStart()
        {
            using (var game = Start(c => { c.新号测试金币 = 300; c.新号测试宝石 = 40; }))
            {
                Assert.Equal(300, Player.Gold);
                Assert.Equal(40, Player.Diamond);
            }
            string save = NewSave();
            using (var game = Restart(p => p.Gold = 5, c => c.新号测试金币 = 300, save))
                Assert.Equal(5, Player.Gold);
            System.IO.File.Delete(save);
        }

        [Fact]
        public void InfiniteEnergy()
        {
            using var game = Start(c => c.无限体力 = true);
            Assert.Equal(999999, Player.Energy);
        }

        /// <summary>A new pass resets itself when Main first sets it up (SeasonPass.Init), so the switch holds from the
        /// second start on.</summary>
        [Fact]
        public void PassLevelUnlocksThePassAtLevel35()
        {
            string save = NewSave();
            using (var game = Restart(p => { }, c => c.解锁通行证等级 = true, save))
            {
                Assert.Equal(35, BasePrefData<SeasonPass>.Instance.Lv);
                Assert.True(BasePrefData<SeasonPass>.Instance.UnLock);
            }
            System.IO.File.Delete(save);
        }

        [Fact]
        public void UnlockAllCardsOwnsEveryMonsterAndSkillCard()
        {
            using var game = Start(c => c.卡牌全解锁 = true);
            var cards = BasePrefData<CardData>.Instance;
            Assert.All(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList, m => Assert.True(cards.Get(m.ID).Lv > 0, "monster " + m.ID));
            Assert.All(BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Where(s => s.ID > 10000), s => Assert.True(cards.Get(s.ID).Lv > 0, "skill " + s.ID));
        }

        [Fact]
        public void GuideOffShowsNoGuide()
        {
            using (var on = Start(c => { }, 60))
                Assert.Contains("GuideCanvas/PaoPaoTalk/TxtContent", on.Run("show"));
            using var game = Start(c => c.引导开关 = false, 60);
            Assert.DoesNotContain("GuideCanvas/PaoPaoTalk/TxtContent", game.Run("show"));
            Assert.True(GuideManager.Instance.PassedLargeGuide(10101));
        }

        [Fact]
        public void KeyUAdds5000Exp()
        {
            using var game = Start(c => { });
            Assert.Equal(1, Player.Level);
            Assert.Equal(0, Player.Exp);
            game.Run("key U");
            // 5000 exp take a new player over several levels (LevelUp table), the rest stays as exp.
            int level = 1, exp = 5000;
            for (int need; (need = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.Get(level).LvlUpExp) > 0 && exp >= need; level++) exp -= need;
            Assert.Equal(level, Player.Level);
            Assert.Equal(exp, Player.Exp);
            game.Run("step 1");
            Assert.Equal(level, Player.Level);
        }

        [Fact]
        public void KeyHRefreshesThePassTasks()
        {
            using var game = Start(c => { });
            var pass = BasePrefData<SeasonPass>.Instance;
            Player.Level = 2;
            pass.CheckOpen();
            for (int i = 0; i < 500 && pass.EndDate == 0; i++) { game.Frames(1); System.Threading.Thread.Sleep(5); }
            game.Run("click btnSeasonPass");
            game.Frames(2);
            var kill = pass.Tasks.Single(t => t.Id == 1001);
            var item = WndSeasonPass.Instance.mono.scrollTask.content.GetComponentsInChildren<WndItemSPTaskMono>().Single(r => r.Info == kill);
            Assert.Equal("0/" + kill.Data.Num, item.txtProgress.text);
            // Progress made without the refresh message shows only when H forces the refresh.
            kill.Num = 7;
            game.Frames(2);
            Assert.Equal("0/" + kill.Data.Num, item.txtProgress.text);
            game.Run("key H");
            game.Frames(1);
            Assert.Equal("7/" + kill.Data.Num, item.txtProgress.text);
        }

        [Fact]
        public void LogHelpersWriteWithTheirColourTag()
        {
            Assert.Equal(new[] { "plain" }, Logs(() => DebugGame.Log("plain")));
            Assert.Equal(new[] { "<color=Red>boom</color>" }, Logs(() => DebugGame.LogError("boom")));
            Assert.Equal(new[] { "<color=#4EFB8FFF>go</color>", "<color=Yellow>careful</color>" },
                Logs(() => { DebugGame.Log("go", DebugColor.Green); DebugGame.LogWarning("careful", DebugColor.Yellow); }));
            // With the debug switch off only Log still writes.
            DebugGame.IsShowDebug = false;
            try { Assert.Equal(new[] { "<color=#FF6B01FF>x</color>" }, Logs(() => { DebugGame.Log("x", DebugColor.Orange); DebugGame.LogError("y"); DebugGame.LogWarning("z"); })); }
            finally { DebugGame.IsShowDebug = true; }
        }

        [Fact]
        public void ConsoleProRemoteServerLogsThatItIsOff()
        {
            GameRun game = null;
            var lines = Logs(() => game = Start(c => { }, 1));
            using (game)
                Assert.Contains("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it", lines);
        }

        const string Picker = "FightCanvas/recruitPanel/PreBattlePanel/WndFightTest(Clone)/SelectCardPanel/Content/BaseCardItemGlobal(Clone)(Clone)/click";

        /// <summary>From Main into the battle's deployment (a monster tile's Fight button), as a player would.</summary>
        static GameRun Battle(Action<GameConfig> set)
        {
            var game = Start(set, 60);
            game.EnterBattleFromMonsterTile(60);
            Assert.NotNull(GameMode_Base.Ins);
            return game;
        }

        /// <summary>The unit of the picker's card that the click goes to.</summary>
        static FightUnit Picked() => GameObject.Find(Picker).GetComponentInParent<BaseCardItemGlobal>().Unit;

        static List<Unit> Units(UnitType side) => RoomDataManager.Ins.GetSameTypeUnitList(side);

        [Fact]
        public void FightTestWindowActsOnTheBattle()
        {
            using var game = Battle(c => c.战斗测试工具 = true);
            Assert.True(WndFightTest.Instance.mono.gameObject.activeInHierarchy);

            // The enemy side's panel (the second of each button): star 2, then a card from the picker spawns an enemy.
            game.Run("click SetStarBtn#2");
            Assert.Contains("FightTestBtnPanel_Oppo/TxtStar: *2", game.Run("show"));
            int enemies = Units(UnitType.Enemy).Count;
            game.Run("click CreateBtn#2");
            int first = Picked().Id;
            Assert.Equal(2, Picked().Star);
            game.Run("click " + Picker);
            game.Frames(60);
            Assert.Equal(enemies + 1, Units(UnitType.Enemy).Count);
            Assert.Equal((first, 2), (Units(UnitType.Enemy).Last().FightUnit.Id, Units(UnitType.Enemy).Last().FightUnit.Star));
            game.Run("click RemoveBtn#2");
            Assert.Equal(enemies, Units(UnitType.Enemy).Count);
            game.Run("click ClearBtn#2");
            game.Frames(2);
            Assert.Empty(Units(UnitType.Enemy));

            // The own side's panel: the card joins the team and drops onto the grid; clear empties the grid.
            game.Run("click CreateBtn");
            first = Picked().Id;
            game.Run("click " + Picker);
            Assert.Contains("wndHintMono/txtMessage: 创建成功！", game.Run("show"));
            game.Frames(60);
            Assert.Equal(first, BasePrefData<FightData>.Instance.Units.Single().Id);
            Assert.NotEmpty(Units(UnitType.Player));
            game.Run("click ClearBtn");
            game.Frames(2);
            Assert.Empty(Units(UnitType.Player));

            // The floating damage numbers of a side are switched by its toggle.
            Assert.True(FloatingBloodManager.Instance.FloatingBloodFlag[UnitType.Player]);
            game.Run("click FloatBloodToggle");
            Assert.False(FloatingBloodManager.Instance.FloatingBloodFlag[UnitType.Player]);
        }

        [Fact]
        public void FightTestToolShowsDamageNumbersAndKeepsTheFullStageRate()
        {
            using var game = Battle(c => c.战斗测试工具 = true);
            var enemy = Units(UnitType.Enemy).First();
            enemy.CalculateDamage(5);
            var shown = FloatingBloodManager.Instance.GetComponentsInChildren<FloatingBlood>();
            Assert.Single(shown);
            Assert.Contains("5", shown[0].Txt.text);
            // With the side's numbers switched off, a hit shows none.
            FloatingBloodManager.Instance.FloatingBloodFlag[UnitType.Enemy] = false;
            enemy.CalculateDamage(5);
            Assert.Single(FloatingBloodManager.Instance.GetComponentsInChildren<FloatingBlood>());
            Assert.Equal(1f, BaseRefDataSingleton<RefStageConfigList, StageConfigData>.Instance.GetRate(1, 1));
        }

        [Fact]
        public void WithoutTheSwitchTheFightTestWindowStaysShut()
        {
            using var game = Battle(c => { });
            Assert.Null(GameObject.Find("WndFightTest(Clone)"));
            Assert.DoesNotContain("FightTestBtnPanel", game.Run("show"));
            Units(UnitType.Enemy).First().CalculateDamage(5);
            Assert.Empty(FloatingBloodManager.Instance.GetComponentsInChildren<FloatingBlood>());
            Assert.Equal(0.7f, BaseRefDataSingleton<RefStageConfigList, StageConfigData>.Instance.GetRate(1, 1));
        }

        [Fact]
        public void StartingDeckTestStarAndEnemyHeroSetUpTheBattle()
        {
            int hero = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[1].ID;
            using var game = Battle(c => { c.战斗初始卡组 = "1,2"; c.战斗测试初始星级 = 3; c.敌方战斗测试英雄 = hero; });
            var team = BasePrefData<FightData>.Instance.Units;
            Assert.Equal(new[] { (1, 1, 3), (2, 2, 3) }, team.Select(u => (u.Id, u.Pos, u.Star)).OrderBy(u => u.Pos).ToArray());
            Assert.NotEmpty(Units(UnitType.Enemy));
            Assert.All(Units(UnitType.Enemy), u => Assert.Equal(hero, u.FightUnit.Id));
        }

        [Fact]
        public void DayOverrideSetsTheBattleDay()
        {
            using var game = Battle(c => c.指定天数 = 3);
            Assert.Equal(3, BasePrefData<FightData>.Instance.Day);
        }

        [Fact]
        public void RandomMapsLoadOneOfS1ToS13()
        {
            using (var game = Battle(c => { }))
                Assert.Equal(GameControl.Instance.LevelData.Res, SceneManager.Requests.Last());
            using (var game = Battle(c => c.随机战斗地图 = true))
            {
                Assert.Equal("Fight", SceneManager.Requests[SceneManager.Requests.Count - 2]);
                Assert.Matches("^S([1-9]|1[0-3])$", SceneManager.Requests.Last());
            }
        }

        [Fact]
        public void InvincibilityStopsTheCountdownAndKeepsBothSidesAlive()
        {
            using var game = Battle(c => { c.双方无敌 = true; c.引导开关 = false; c.战斗初始卡组 = "1,2"; });
            game.Run("click btnStartBattle");
            game.Frames(2);
            var control = GameControl.Instance;
            Assert.True(control.daoJiShi);
            float left = control.DaoJiShiTiming;
            game.Frames(1500);
            Assert.Equal(left, control.DaoJiShiTiming);
            Assert.Equal(BattleState.Running, GameMode_Base.Ins.battleState);
            var enemy = Units(UnitType.Enemy).First();
            enemy.CalculateDamage(1000000);
            Assert.Equal(1, enemy.UnitProperty.curHp);
        }

        [Fact]
        public void KeyCOpensTheCemeteryAndEscapeClosesIt()
        {
            using var game = Battle(c => { });
            game.Run("key C");
            var wnd = WndCemetery.Instance.mono;
            Assert.True(WndCemetery.Instance.isOpen);
            Assert.True(wnd.gameObject.activeInHierarchy);
            Assert.NotNull(wnd.mask.GetComponent<MaskWndClick>());
            // Escape closes the window the mask sits in; the cemetery destroys itself on close.
            game.Run("key Escape");
            Assert.False(WndCemetery.Instance.isOpen);
            Assert.True(wnd == null);
            game.Run("key C");
            Assert.True(WndCemetery.Instance.isOpen);
        }
    }
}
