// The season pass jobs (open, tasks, rewards, premium unlock, season end) through the host's Main scene, on the
// network clock of the local time server that the host starts; then the rules they rest on.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SeasonPassTests
    {
        const string Page = "Canvas/MgrMainUI/wndSeasonPassMono/";

        static SeasonPass Pass => BasePrefData<SeasonPass>.Instance;
        static PlayerData Player => BasePrefData<PlayerData>.Instance;
        static WndSeasonPassMono Wnd => WndSeasonPass.Instance.mono;

        /// <summary>
        /// Main with a player of the given level and diamonds and a new pass: the pass is set up as Main does on
        /// load (SeasonPass.Init), and the frames run until the time server's answer has set the season's end;
        /// then the hub's button opens the pass.
        /// </summary>
        static GameRun Start(int level, int diamonds = 0, bool open = true)
        {
            var game = new GameRun();
            game.Frames(5);
            Player.Level = level;
            Player.Diamond = diamonds;
            Player.Save();
            Pass.Reset();
            Pass.Init();
            Until(game, () => Pass.EndDate != 0);
            if (open)
            {
                game.Run("click btnSeasonPass");
                game.Frames(2);
                Assert.True(WndSeasonPass.Instance.isOpen);
            }
            return game;
        }

        /// <summary>Runs frames until the condition holds; the time server answers on another thread.</summary>
        static void Until(GameRun game, Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
            {
                game.Frames(1);
                Thread.Sleep(5);
            }
            Assert.True(condition());
        }

        static long Now => CommonFunction.GetIntTime(DateTime.Now);

        [Fact]
        public void AChestRewardLeavesTheMapCameraAsItWas()
        {
            using var game = Start(1, open: false);
            Assert.True(MapManager.Instance.Camera.enabled);
            // Level 4's premium reward is a chest: it opens over the map, its cards are tapped through, and it closes.
            CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(23105), 1);
            var panel = MgrMainUI.Ins.ChestOpenPanel.ChestRewardPanel;
            for (int i = 0; i < 20 && MgrMainUI.Ins.ChestOpenPanel.gameObject.activeSelf; i++)
            {
                game.Frames(120);
                if (panel.gameObject.activeSelf) panel.Over();
            }
            Assert.False(MgrMainUI.Ins.ChestOpenPanel.gameObject.activeSelf);
            Assert.True(MapManager.Instance.Camera.enabled);
        }

        [Fact]
        public void OpenThePass()
        {
            using var game = Start(1, open: false);
            Assert.False(Pass.isOpen);
            game.Run("click btnSeasonPass");
            Assert.False(WndSeasonPass.Instance.isOpen);
            Assert.Contains("wndNewHintMono/txtMessage: Unlocks at level 2", game.Run("show"));

            // At level 2 (the pass opens as Main sets it up): level 1, 0 of 100 points, the time left of the season.
            Player.Level = 2;
            Pass.CheckOpen();
            game.Run("click btnSeasonPass");
            game.Frames(2);
            Assert.True(WndSeasonPass.Instance.isOpen);
            string shown = game.Run("show");
            Assert.Contains(Page + "txtLevel: 1\n", shown);
            Assert.Contains(Page + "txtProgress: 0/100\n", shown);
            Assert.True(BaseSingleton<NetworkTime>.Ins.IsConnected());
            long left = Pass.EndDate - Now;
            Assert.InRange(left, 1, 14 * 86400);
            string countdown = shown.Split('\n').Single(l => l.StartsWith(Page + "txtCountdown: Ends in: ")).Split(": ")[2];
            Assert.InRange(countdown.Split(':').Aggregate(0, (sum, part) => sum * 60 + int.Parse(part)), left - 5, left);
        }

        [Fact]
        public void FinishedTasksAreClaimedForPointsAndLevels()
        {
            using var game = Start(2);
            // A chest opened counts for the chest task; the finished task is sorted to the top of the list.
            SeasonPass.Broadcast(SeasonPass.TaskType.OpenChest_Total);
            game.Frames(2);
            var chest = Pass.Tasks.Single(t => t.Id == 1002);
            Assert.Equal(1, chest.Status);
            Assert.Equal("1/1", Wnd.scrollTask.content.GetChild(1).GetComponent<WndItemSPTaskMono>().txtProgress.text);

            game.Run("click " + Page + "scrollTask/Content/Task(Clone)/goGet");
            game.Frames(2);
            Assert.Equal(2, chest.Status);
            Assert.Equal(30, Pass.Point);

            // An unfinished task cannot be claimed: the claimed one went to the end, the kill task is now first.
            var kill = Wnd.scrollTask.content.GetChild(1).GetComponent<WndItemSPTaskMono>().Info;
            Assert.Equal(1001, kill.Id);
            game.Run("click " + Page + "scrollTask/Content/Task(Clone)/goGet");
            Assert.Equal(0, kill.Status);
            Assert.Equal(30, Pass.Point);

            // 30 kills finish the kill task and the special task (100 points): a level up, 30 points over.
            SeasonPass.Broadcast(SeasonPass.TaskType.Kill, null, 30);
            game.Frames(2);
            game.Run("click " + Page + "SpecialTask/goGet");
            game.Frames(40);
            Assert.Equal(1, Pass.Lv);
            Assert.Equal(30, Pass.Point);
            Assert.Equal(2002, Pass.SpecialTask.Id);
            Assert.Equal("2", Wnd.txtLevel.text);
            Assert.Equal("30/100", Wnd.txtProgress.text);
        }

        [Fact]
        public void RewardsOfReachedLevelsAreClaimedOnce()
        {
            using var game = Start(2);
            game.Run("click " + Page + "toggleReward");
            game.Frames(15);
            long gold = Player.Gold;
            game.Run("click " + Page + "scrollReward/Content/Reward0/goFree");
            Assert.Equal(gold + 200, Player.Gold);
            Assert.Contains(0, Pass.FreeRcv);
            Assert.Contains("\"FreeRcv\":[0]", PlayerPrefs.GetString("SeasonPass"));
            Assert.True(Wnd.wndItemSPRewardMono1.goRecvFree.activeSelf);
            game.Run("click " + Page + "scrollReward/Content/Reward0/goFree");
            Assert.Equal(gold + 200, Player.Gold);

            // Level 1 is not reached yet; the premium reward of level 0 needs the premium pass: its click opens the unlock window.
            game.Run("click " + Page + "scrollReward/Content/Reward/goFree");
            Assert.Equal(gold + 200, Player.Gold);
            game.Run("click " + Page + "scrollReward/Content/Reward0/goPurchase");
            Assert.Empty(Pass.RewardRcv);
            Assert.True(WndSeasonPassUnlock.Instance.isOpen);
        }

        [Fact]
        public void PremiumUnlockCosts1000Diamonds()
        {
            using var game = Start(2, 999);
            game.Run("click " + Page + "goPurchase");
            Assert.True(WndSeasonPassUnlock.Instance.isOpen);
            Assert.Contains("wndSeasonPassUnlockMono/txtUnlockCost: 1000", game.Run("show"));
            game.Run("click Canvas/MgrMainUI/wndSeasonPassUnlockMono/btnUnlock");
            Assert.False(Pass.UnLock);
            Assert.Equal(999, Player.Diamond);
            Assert.Contains("wndNewHintMono/txtMessage: Not enough diamonds", game.Run("show"));

            Player.Diamond = 1000;
            game.Run("click Canvas/MgrMainUI/wndSeasonPassUnlockMono/btnUnlock");
            Assert.True(Pass.UnLock);
            Assert.Equal(0, Player.Diamond);
            Assert.False(WndSeasonPassUnlock.Instance.isOpen);

            // Now the premium reward of level 0 (20 diamonds) is claimed.
            game.Run("click " + Page + "toggleReward");
            game.Frames(15);
            game.Run("click " + Page + "scrollReward/Content/Reward0/goPurchase");
            Assert.Contains(0, Pass.RewardRcv);
            Assert.Equal(20, Player.Diamond);
        }

        [Fact]
        public void PassResetsWhenTheSeasonHasEnded()
        {
            using var game = Start(2);
            Pass.Lv = 3;
            Pass.UnLock = true;
            Pass.FreeRcv.Add(0);
            Pass.Tasks[0].Status = 2;
            Pass.EndDate = Now - 60;
            Pass.Save();

            // Main loads again (as after a fight) and asks the time server: the season's end has passed.
            SceneManager.LoadScene(1);
            Until(game, () => Pass.Lv == 0);
            Assert.False(Pass.UnLock);
            Assert.Empty(Pass.FreeRcv);
            Assert.All(Pass.Tasks, t => Assert.Equal(0, t.Status));
            Assert.InRange(Pass.EndDate - Now, 1, 14 * 86400);
        }

        [Fact]
        public void TheSeasonEndsOnTheFourteenthDayBoundary()
        {
            using var game = Start(2);
            // Seasons run 14 days from 2020-01-01 (UTC+8 midnight); the end is one of those boundaries, after now.
            Assert.Equal(0, (Pass.EndDate - 1577808000) % (14 * 86400));
            Assert.True(Pass.EndDate > Now);
        }

        [Fact]
        public void TimeServerAnswersWithTheMachineClock()
        {
            // The host starts the server once and points NetworkTime at it.
            using var game = new GameRun();
            string server = Environment.GetEnvironmentVariable("GAME_NTP_SERVER");
            Assert.Equal(TimeServer.NtpServer.Start(), server);
            Assert.StartsWith("127.0.0.1:", server);
            using var udp = new System.Net.Sockets.UdpClient();
            udp.Client.ReceiveTimeout = 5000;
            var request = new byte[48];
            request[0] = 0x1B;
            udp.Send(request, 48, "127.0.0.1", int.Parse(server.Split(':')[1]));
            var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
            var reply = udp.Receive(ref from);
            Assert.Equal(48, reply.Length);
            Assert.Equal(4, reply[0] & 7);
            ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
            var time = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
            Assert.InRange((DateTime.UtcNow - time).TotalSeconds, -2, 2);
        }

        [Fact]
        public void LevelsRollOverWithSurplusPoints()
        {
            using var game = Start(2);
            Pass.SpecialTask.UpdateNum(1000);
            Pass.Point = 150;
            Pass.GetTaskReward(Pass.SpecialTask.Id);
            // 150 + 100 = 250 points: two levels of 100 and 50 over.
            Assert.Equal(2, Pass.Lv);
            Assert.Equal(50, Pass.Point);
        }

        [Fact]
        public void ReachingTheLastLevelFillsTheBar()
        {
            using var game = Start(2);
            Pass.Lv = 9;
            Pass.Point = 0;
            Pass.SpecialTask.UpdateNum(1000);
            Pass.GetTaskReward(Pass.SpecialTask.Id);
            game.Frames(90);
            // The last level has no cap to fill: the bar shows full.
            Assert.Equal(10, Pass.Lv);
            Assert.Equal(1f, Wnd.sliderExp.value);
        }
    }
}
