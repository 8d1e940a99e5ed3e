// The rules CommonFunction's callers rest on, run against the game's shipped tables and a fresh save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A fresh engine and save with the scene's GameConfig, the game's tables loaded (once per run) as
    /// SingletonManager.Start loads them, and the saved-data singletons read anew from the fresh save.
    /// </summary>
    static class GameData
    {
        static bool loaded;
        static string save;

        public static void Begin()
        {
            // The engine reset comes first. Then PlayerPrefs is pointed at a new temp file.
            // ForgetSaves drops the cached saved-data singletons, so their next access reads this
            // test's empty save and not an earlier test's data.
            EngineLoop.Reset();
            save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
            PlayerPrefs.UseFile(save);
            GameRun.ForgetSaves();
            Resources.DataPath = Path.Combine(AppContext.BaseDirectory, "Resources");
            // This is built before the early return, so every test gets a GameConfig even when the
            // tables are already loaded.
            new GameObject("GameConfig", typeof(GameConfig)) { tag = "GameConfig" };
            if (loaded) return;
            BaseSingleton<MgrRefData>.Ins.Init();
            BaseSingleton<MgrRefData>.Ins.StartLoad2(() => loaded = true);
            // This fails here if StartLoad2 did not call back before returning, rather than later
            // in a test with empty tables.
            Assert.True(loaded);
        }

        public static void End()
        {
            EngineLoop.Reset();
            GameRun.ForgetSaves();
            // save keeps the last Begin's path. A test that never calls Begin (GetNewItem...)
            // retries an already deleted path, and File.Delete does not throw on a missing file.
            if (save != null) File.Delete(save);
        }
    }

    public class CommonFunctionTests : IDisposable
    {
        public void Dispose() => GameData.End();

        static PlayerData Player => BasePrefData<PlayerData>.Instance;
        /// <summary>
        /// Parsing the persisted JSON checks what was actually written, not only the in-memory
        /// values.
        /// </summary>
        static JObject Saved => JObject.Parse(PlayerPrefs.GetString("PlayerData"));

        [Fact]
        public void SpendingWhatThePlayerLacksFailsAndChangesNothing()
        {
            GameData.Begin();
            Player.Gold = 100; Player.Diamond = 5; Player.Energy = 3;
            Player.Save();
            // This snapshot lets the failed spends below be shown to have written nothing.
            string before = PlayerPrefs.GetString("PlayerData");
            int paid = 0, refreshed = 0;
            Action refresh = () => refreshed++;
            Messenger.AddListener(MessengerEvent.RefreshCurrency, refresh);
            try
            {
                // Each request is one more than the balance: 6 diamonds against 5, 101 gold
                // against 100, 4 energy against 3.
                Assert.False(CommonFunction.ProcessingPlayerCT(6, false, Vector3.zero, () => paid++));
                Assert.False(CommonFunction.ProcessingPlayerGold(101, false, Vector3.zero, () => paid++));
                Assert.False(CommonFunction.ProcessingPlayerEnergy(4, false, Vector3.zero, () => paid++));
                Assert.Equal((0, 0, before), (paid, refreshed, PlayerPrefs.GetString("PlayerData")));
                Assert.Equal((100L, 5, 3), (Player.Gold, Player.Diamond, Player.Energy));

                Assert.True(CommonFunction.ProcessingPlayerCT(5, false, Vector3.zero, () => paid++));
                Assert.True(CommonFunction.ProcessingPlayerGold(40, false, Vector3.zero, () => paid++));
                Assert.True(CommonFunction.ProcessingPlayerEnergy(3, false, Vector3.zero, () => paid++));
                Assert.Equal(3, paid);
                Assert.Equal(3, refreshed);
                // Each successful spend refreshed and saved once: diamonds 5−5=0, gold 100−40=60,
                // energy 3−3=0.
                Assert.Equal((0, 60, 0), ((int)Saved["Diamond"], (int)Saved["Gold"], (int)Saved["Energy"]));
                // The player is left with 60 gold and 0 diamonds, so 61 is refused.
                Assert.False(CommonFunction.CanBuyByGD(61));

                // An event's loss takes the gold even when the player has less.
                Assert.True(CommonFunction.ProcessingPlayerGold(100, false, Vector3.zero, null, "", true));
                // Taking 100 from 60 leaves 0, not a negative balance.
                Assert.Equal(0, (int)Saved["Gold"]);
            }
            finally { Messenger.RemoveListener(MessengerEvent.RefreshCurrency, refresh); }
        }

        [Fact]
        public void RewardsChangeThePlayerDataTimesTheMultiple()
        {
            GameData.Begin();
            // These values are never saved directly; the Saved reads below see them only because
            // AddNewReward persists.
            Player.Gold = 10; Player.Level = 1; Player.Exp = 10;
            var gold = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(2);
            // This rests on row 2 of the shipped reward table being 500 gold.
            Assert.Equal(((int)RewardType.Gold, "500"), (gold.RewardType, gold.RewardParam));
            CommonFunction.AddNewReward(gold, 1);
            CommonFunction.AddNewReward(gold, 2);
            // 10 + 500×1 + 500×2 = 1510.
            Assert.Equal(1510, (int)Saved["Gold"]);

            int cards = BasePrefData<CardData>.Instance.Get(1).Num;
            CommonFunction.AddNewReward(new RewardData { RewardType = (int)RewardType.Card, RewardParam = "1_3" }, 2);
            // "1_3" is card 1 with 3 copies, times a multiple of 2, so 6 more.
            Assert.Equal(cards + 6, BasePrefData<CardData>.Instance.Get(1).Num);

            CommonFunction.AddNewReward(new RewardData { RewardType = (int)RewardType.Exp, RewardParam = "20" }, 2);
            // 20 exp × 2 = 40, added to 10 gives 50, still at level 1.
            Assert.Equal((1, 50), ((int)Saved["Level"], (int)Saved["Exp"]));
        }

        [Fact]
        public void GetNewItemReusesAdoptsAndClones()
        {
            // No tables or save are needed here, only a clean engine.
            EngineLoop.Reset();
            var parent = new GameObject("Grid").transform;
            var template = new GameObject("Item", typeof(WndItemRewardMono)).GetComponent<WndItemRewardMono>();
            template.transform.SetParent(parent);
            var second = new GameObject("Item2", typeof(WndItemRewardMono)).GetComponent<WndItemRewardMono>();
            second.transform.SetParent(parent);
            List<WndItemRewardMono> list = null;

            // A null list is filled from parent's existing children in order, so indexes 0 and 1
            // return them without cloning.
            Assert.Same(template, CommonFunction.GetNewItem(ref list, 0, parent));
            Assert.Same(second, CommonFunction.GetNewItem(ref list, 1, parent));
            Assert.Same(template, CommonFunction.GetNewItem(ref list, 0, parent));
            // Index 2 has no child, so a copy of the first item is made under parent and appended.
            var clone = CommonFunction.GetNewItem(ref list, 2, parent);
            Assert.NotSame(template, clone);
            Assert.Same(parent, clone.transform.parent);
            Assert.Equal(new[] { template, second, clone }, list);

            // A cleared list adopts the children again before cloning.
            list.Clear();
            Assert.Same(template, CommonFunction.GetNewItem(ref list, 0, parent));
            // After re-adopting, there are still only the three children, so nothing new was
            // cloned.
            Assert.Equal(3, parent.childCount);
        }
    }
}
