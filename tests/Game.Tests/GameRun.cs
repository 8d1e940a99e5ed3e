// Starts the game through the host's own scene registration, on a fresh save, for one test.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class GameRun : IDisposable
    {
        readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");

        public GameRun() => Start();

        /// <summary>Quits and starts the game again on the same save, as a new process would.</summary>
        public void Restart()
        {
            Start();
            Frames(60);
        }

        void Start()
        {
            EngineLoop.Reset();
            PlayerPrefs.UseFile(save);
            ForgetSaves();
            // A new process starts these anew too, whatever a test before left in them.
            LevelUpPanel.OpeningLevelUpPanel = false;
            foreach (var t in new[] { typeof(GameControl), typeof(GameModel) })
                t.GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Host.Program.Start();
        }

        // The saved data classes keep their loaded instance in a static field: a new save file starts them anew.
        internal static void ForgetSaves()
        {
            foreach (var t in typeof(PlayerData).Assembly.GetTypes())
                for (var b = t.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(BasePrefData<>) && !t.IsAbstract)
                    {
                        b.GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
                        break;
                    }
        }

        public void Frames(int n) => EngineLoop.Frames(n);

        /// <summary>A new player's main screen with these cards taken to war (what SelectGoToWarPanel's start hands
        /// over), the battle guide 401 passed.</summary>
        public static GameRun NewPlayer(params FightUnit[] cards)
        {
            var game = new GameRun();
            game.Frames(60);
            BasePrefData<FightData>.Instance.Units.Clear();
            BasePrefData<FightData>.Instance.UnitBag.Clear();
            foreach (var card in cards) GameControl.Instance.GetNewCard(card, null);
            BasePrefData<GuideData>.Instance.PassGuideIds.Add(401);
            return game;
        }

        public static FightUnit Monster(int id) => new FightUnit(id, 1, 1, CardType.Monster);

        /// <summary>
        /// The hero on the chapter's first monster tile (where the chapter-map walk leaves its route), the tile's
        /// WndPopMonster open as the tile opens it, and its Fight button pressed: the battle loads.
        /// </summary>
        public MapGridData EnterBattleFromMonsterTile(int frames = 10)
        {
            var grid = BasePrefData<ChaptersMapData>.Instance.GetCurMapData().Grids.First(g => g.Monster != null && g.Monster.Datas.Count > 0);
            var run = MapManager.Instance.MapRoleCtrl.Role.StateCtrl.AllStates[StateType.MapRoleStateRun];
            run.GetType().GetField("lastRouteIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(run, grid.Index);
            WndUtil.OpenWnd("WndPopMonster", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.transform);
            BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.SetData(GameControl.Instance.CreateRewardDatas(1, grid.Index),
                grid.Monster.Datas[0], grid.Index, false, () => GameControl.Instance.BanMapOperating = false);
            Assert.Equal("", Run("click FightBtn"));
            Frames(frames);
            return grid;
        }

        public string Run(string command)
        {
            var output = new StringWriter();
            Host.Commands.Run(command, output);
            return output.ToString();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            File.Delete(save);
        }
    }
}
