/*
 * Checks startup through the host. Creating a GameRun asks for the StartGame scene, and the first
 * frame asks for Main. Loading must log no exception and no message that holds either listed text.
 * A new player starts with fixed values that the hub shows, and the table ids the code uses must
 * exist. Restarting the loop and the host program keeps the same player uid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartGameAsksForMainOnItsFirstUpdate()
        {
            using var game = new GameRun();
            // The constructor has already recorded StartGame, but Main is asked for only once a
            // frame runs.
            Assert.Equal(new[] { "StartGame" }, SceneManager.Requests);
            game.Frames(1);
            Assert.Equal(new[] { "StartGame", "Main" }, SceneManager.Requests);
        }

        [Fact]
        public void StartLoadsTheTablesMakesANewPlayerShowsTheHubAndKeepsThePlayerOnRestart()
        {
            var log = new List<string>();
            // Only exceptions and messages holding either listed text are collected, so ordinary
            // logging does not fail the test.
            Action<LogType, string> sink = (type, text) => { if (type == LogType.Exception || text.Contains("json data is null") || text.Contains("异常")) log.Add(text); };
            Debug.Logged += sink;
            // The finally block unsubscribes the sink even when an assert throws, so it does not
            // collect logs from later tests.
            try
            {
                using var game = new GameRun();
                game.Frames(60);
                Assert.Empty(log);
                var player = BasePrefData<PlayerData>.Instance;
                // Level, energy and equip count are compared as one tuple, so a failure shows all
                // three values.
                Assert.Equal((1, 200, 2), (player.Level, player.Energy, player.Equips.Count));
                string show = game.Run("show");
                foreach (var line in new[] { "txtEnergy: 200/200", "txtLv: 1", "txtGold: 0", "txtDiamond: 0", "TxtCurChapter: Chapter 1" })
                    Assert.Contains(line, show);
                // The ids the code names stand in the tables.
                Assert.NotEmpty(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40042));
                Assert.NotEmpty(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(600101));
                Assert.NotNull(BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(10001));
                Assert.NotNull(BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(20004));
                foreach (int fetter in new[] { 2, 4, 7, 8 })
                    Assert.NotNull(BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(fetter));
                Assert.NotNull(BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get(2));
                Assert.All(new[] { 1, 2, 3, 4, 5 }, q => Assert.Contains(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList, m => m.Quality == q));

                string uid = player.Uid;
                // Resetting the loop, calling ForgetSaves and starting the host program again
                // stands for a restart within the same process.
                EngineLoop.Reset();
                GameRun.ForgetSaves();
                Host.Program.Start();
                game.Frames(60);
                // The uid read before the restart must equal the new instance's uid, which shows
                // the player was loaded rather than made again.
                Assert.Equal(uid, BasePrefData<PlayerData>.Instance.Uid);
                Assert.Empty(log);
            }
            finally { Debug.Logged -= sink; }
        }
    }
}
