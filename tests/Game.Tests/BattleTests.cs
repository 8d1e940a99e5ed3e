// Battle through the host's scenes: entering from a monster tile, the grid drags, the fight to
// its result; then the rules the fight rests on (damage and death, a buff, the merge, the countdown, the end check).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    public class BattleTests
    {
        static GameMode_GridBattle Mode => (GameMode_GridBattle)GameMode_Base.Ins;
        static List<Unit> Side(UnitType type) => RoomDataManager.Ins.GetSameTypeUnitList(type);
        /// <summary>
        /// The saved team; each unit's Pos is its 1-based grid slot.
        /// </summary>
        static List<FightUnit> Team => BasePrefData<FightData>.Instance.Units;

        /// <summary>
        /// Shadows GameRun.NewPlayer inside this class so tests can pass bare monster ids, each
        /// turned into a card by Monster.
        /// </summary>
        static GameRun NewPlayer(params int[] monsters) => GameRun.NewPlayer(monsters.Select(Monster).ToArray());

        [Fact]
        public void MonsterTileFightButtonLoadsTheFightWithTheTeamOnTheGridAndTheTilesMonsters()
        {
            using var game = NewPlayer(1, 2);
            // The returned grid is the map tile the fight was entered from; its monster data count
            // must match the enemies spawned.
            var grid = game.EnterBattleFromMonsterTile();
            // Requests lists every scene load in order: the start scene, Main, Fight, and then S1.
            Assert.Equal(new[] { "StartGame", "Main", "Fight", "S1" }, SceneManager.Requests);
            Assert.Equal(BattleState.Ready, Mode.battleState);
            Assert.Equal(grid.Monster.Datas.Count, Side(UnitType.Enemy).Count);
            Assert.Equal(2, Side(UnitType.Player).Count);
            Assert.True(FightSceneUI.Ins.recruitPanel.PreBattlePanel.gameObject.activeInHierarchy);
            Assert.False(LoadingCanvas.Instance.Panel.activeSelf);
            // The console's level label reads "1-" followed by the saved fight day.
            Assert.Contains("FightCanvas/console/txtLevel: 1-" + BasePrefData<FightData>.Instance.Day, game.Run("show"));
        }

        [Fact]
        public void GridDragsMoveAndSwapGroupsAndStartIsRefusedWithAnEmptyTeam()
        {
            using var game = NewPlayer(1, 2);
            game.EnterBattleFromMonsterTile();
            // footman and archer are the slots of the units with ids 1 and 2.
            int footman = Team.Single(u => u.Id == 1).Pos, archer = Team.Single(u => u.Id == 2).Pos;
            // The first slot from 1 to 12 held by neither; with the units on slots 1 and 2 this
            // gives 3.
            int empty = Enumerable.Range(1, 12).First(p => p != footman && p != archer);
            game.Run($"drag Prefab_CubePlace#{footman} Prefab_CubePlace#{empty}");
            game.Frames(5);
            Assert.Equal(empty, Team.Single(u => u.Id == 1).Pos);
            // Slots are 1-based while GirdRoot's children are 0-based, so slot 3 is child 2; the
            // unit's x must match that cube's x to 2 decimal places.
            Assert.Equal(Mode.transform.Find("GirdRoot").GetChild(empty - 1).position.x, Side(UnitType.Player).Single(u => u.MonsterData.ID == 1).transform.position.x, 2);
            // Dropping the second unit onto the slot the first now holds swaps them: the second
            // moves to empty and the first takes archer's old slot.
            game.Run($"drag Prefab_CubePlace#{archer} Prefab_CubePlace#{empty}");
            game.Frames(5);
            Assert.Equal(empty, Team.Single(u => u.Id == 2).Pos);
            Assert.Equal(archer, Team.Single(u => u.Id == 1).Pos);

            // A unit dragged over the bag shows as a card under the mouse, on the overlay canvas.
            Input.mousePosition = new Vector3(200, 300);
            // GetMousePos gives a point local to the fight canvas; TransformPoint maps it back,
            // and getting (200, 300) shows the card sits directly under the mouse.
            Vector2 local = FightSceneUI.Ins.GetMousePos();
            Vector3 under = FightSceneUI.Ins.canvas.transform.TransformPoint(local);
            Assert.Equal(200, under.x, 1);
            Assert.Equal(300, under.y, 1);

            // A team emptied of units is not sent to fight.
            Team.Clear();
            // With no units, the start click leaves the battle in Ready.
            game.Run("click btnStartBattle");
            game.Frames(2);
            Assert.Equal(BattleState.Ready, Mode.battleState);
        }

        [Fact]
        public void FightCountsDownUnitsFightAndTheResultPanelOpens()
        {
            using var game = NewPlayer(1, 2);
            game.EnterBattleFromMonsterTile();
            // The enemy side's total HP before the fight, used later to show that damage was
            // dealt.
            float enemyHp = Side(UnitType.Enemy).Sum(u => u.UnitProperty.curHp);
            game.Run("click btnStartBattle");
            game.Frames(2);
            Assert.Equal(BattleState.Running, Mode.battleState);
            Assert.Contains("FightCanvas/console/TxtDaoJiShi: ", game.Run("show"));
            var players = Side(UnitType.Player).ToList();
            var start = players.Select(u => u.transform.position).ToList();
            game.Frames(100);
            // The largest distance any player unit has moved is over 1, so at least one of them
            // walked toward the enemy.
            Assert.True(players.Select((u, i) => Vector3.Distance(u.transform.position, start[i])).Max() > 1);
            // Single frames are stepped, at most 2000 of them, until the battle leaves Running.
            for (int i = 0; i < 2000 && Mode.battleState == BattleState.Running; i++) game.Frames(1);
            // The fight counts as played if enemy HP went down or either side was wiped out.
            Assert.True(Side(UnitType.Enemy).Sum(u => u.UnitProperty.curHp) < enemyHp || Side(UnitType.Enemy).Count == 0 || Side(UnitType.Player).Count == 0);
            game.Frames(200);
            Assert.True(FightSceneUI.Ins.resultPanel.gameObject.activeSelf);
            string show = game.Run("show");
            // Either outcome is accepted, since this fight is not set up to be won.
            Assert.True(show.Contains("resultPanel/VictoryPanel/TxtVictory: Victory") || show.Contains("resultPanel/DefeatPanel/TxtDefeat: Defeat"));
        }

        [Fact]
        public void MeleeUnitsHurtEachOther()
        {
            using var game = NewPlayer(1);
            // The tile's monsters made one Skeleton: a Footman (skill 1022) against a Skeleton (1022), both melee.
            BasePrefData<ChaptersMapData>.Instance.GetCurMapData().Grids.First(g => g.Monster != null && g.Monster.Datas.Count > 0)
                .Monster.Datas = new List<BattleMonsterData> { new BattleMonsterData { Id = 101, Star = 1, Lv = 1 } };
            game.EnterBattleFromMonsterTile();
            // Single asserts that each side holds exactly one unit.
            Unit footman = Side(UnitType.Player).Single(), skeleton = Side(UnitType.Enemy).Single();
            game.Run("click btnStartBattle");
            game.Frames(150);
            Assert.True(footman.UnitProperty.curHp < footman.UnitProperty.maxHp);
            Assert.True(skeleton.UnitProperty.curHp < skeleton.UnitProperty.maxHp);
        }

        /// <summary>A battle entered and started, for the rules below.</summary>
        static GameRun RunningBattle()
        {
            var game = NewPlayer(1, 2);
            game.EnterBattleFromMonsterTile();
            game.Run("click btnStartBattle");
            game.Frames(1);
            return game;
        }

        [Fact]
        public void DamageByTypeAndDeathAtZeroHp()
        {
            using var game = RunningBattle();
            Unit self = Side(UnitType.Player)[0], target = Side(UnitType.Enemy)[0];
            float max = target.UnitProperty.maxHp;
            // Fixed damage truncates the value, so 7.9 gives 7.
            Assert.Equal(7, FightTools.GetDamage(DamageType.Fixed, self, target, 7.9f));
            // The percentage types take a share of max HP and truncate it: a target with 105 max
            // HP at 0.2 takes 21.
            Assert.Equal((int)(max * 0.2f), FightTools.GetDamage(DamageType.TargetMaxHpPercent, self, target, 0.2f));
            Assert.Equal((int)(self.UnitProperty.maxHp * 0.5f), FightTools.GetDamage(DamageType.SelfMaxHpPercent, self, target, 0.5f));

            target.OnDamage(10, self);
            Assert.Equal(max - 10, target.UnitProperty.curHp, 3);
            Assert.False(target.Dead);
            // Damage equal to the HP left brings it to exactly 0, and the unit counts as dead and
            // leaves the enemy list.
            target.OnDamage((int)max, self);
            Assert.Equal(0, target.UnitProperty.curHp, 3);
            Assert.True(target.Dead);
            Assert.DoesNotContain(target, Side(UnitType.Enemy));
        }

        [Fact]
        public void SlowDownBuffSlowsUntilItsTimeIsOut()
        {
            using var game = RunningBattle();
            Unit unit = Side(UnitType.Enemy)[0];
            // A slow-down lasting 0.5 s with a main value of 0.4.
            var data = new BuffData { buffType = BuffType.SlowDown, buffTime = 0.5f, buffMainValue = 0.4f };
            unit.buffSystem.Add(new List<BuffBase> { new Buff_SlowDown(unit, data) });
            game.Frames(2);
            // While the buff is active the unit's Freeze state is 1 and its speed-down value is
            // 0.4.
            Assert.Equal(1, unit.UnitState[(int)MDUnitState.Freeze]);
            Assert.Equal(0.4f, unit.SpeedDownValue, 3);
            // After 12 more frames the buff has run out: Freeze is back to 0 and no SlowDown buff
            // is left.
            game.Frames(12);
            Assert.Equal(0, unit.UnitState[(int)MDUnitState.Freeze]);
            Assert.Empty(unit.buffSystem.GetTypeList(BuffType.SlowDown));
        }

        [Fact]
        public void TwoAlikeOfOneStarMergeIntoTheNextStar()
        {
            using var game = NewPlayer(1);
            // GetNewCard gives the merge's result: 1 = merged on the grid, 0 = a new card.
            Assert.Equal(1, GameControl.Instance.GetNewCard(new FightUnit(1, 1, 1, CardType.Monster), null));
            // The player starts with one star-1 unit of id 1, so the added star-1 copy merges into
            // a single star-2 unit.
            Assert.Equal(new[] { 2 }, Team.Where(u => u.Id == 1).Select(u => u.Star));
            Assert.Equal(0, GameControl.Instance.GetNewCard(new FightUnit(2, 1, 1, CardType.Monster), null));
            // A star-1 copy does not merge with the star-2 unit, so it is added as a new card,
            // giving stars [2, 1].
            Assert.Equal(0, GameControl.Instance.GetNewCard(new FightUnit(1, 1, 1, CardType.Monster), null));
            Assert.Equal(new[] { 2, 1 }, Team.Where(u => u.Id == 1).Select(u => u.Star));
            // The next star-1 copy merges with the star-1 unit to make a second star 2, which
            // merges with the first star 2: [2, 1] becomes [3].
            Assert.Equal(1, GameControl.Instance.GetNewCard(new FightUnit(1, 1, 1, CardType.Monster), null));
            Assert.Equal(new[] { 3 }, Team.Where(u => u.Id == 1).Select(u => u.Star));
        }

        [Fact]
        public void CountdownIsTwentyThirtyOrFiftySecondsByDay()
        {
            using var game = RunningBattle();
            // Day 1 gives 20 s, days 2 and 3 give 30 s, and days 4 and 9 give 50 s.
            foreach (var (day, seconds) in new[] { (1, 20f), (2, 30f), (3, 30f), (4, 50f), (9, 50f) })
            {
                BasePrefData<FightData>.Instance.Day = day;
                GameControl.Instance.StartDaoJiShi();
                Assert.Equal(seconds, GameControl.Instance.DaoJiShiTiming);
            }
        }

        [Fact]
        public void EndCheckWinsWhenTheEnemiesAreGone()
        {
            using var game = RunningBattle();
            foreach (var u in Side(UnitType.Enemy).ToList()) u.OnDamage((int)u.UnitProperty.maxHp + 1, null);
            // The end check runs as the last enemy dies, so the state is Over before any frame is
            // stepped.
            Assert.Equal(BattleState.Over, Mode.battleState);
            game.Frames(200);
            Assert.Contains("resultPanel/VictoryPanel/TxtVictory: Victory", game.Run("show"));
        }

        [Fact]
        public void EndCheckLosesWhenThePlayersAreGone()
        {
            using var game = RunningBattle();
            foreach (var u in Side(UnitType.Player).ToList()) u.OnDamage((int)u.UnitProperty.maxHp + 1, null);
            Assert.Equal(BattleState.Over, Mode.battleState);
            game.Frames(200);
            Assert.Contains("resultPanel/DefeatPanel/TxtDefeat: Defeat", game.Run("show"));
        }

        [Fact]
        public void EndCheckWinsWhenTheTimeIsOut()
        {
            using var game = RunningBattle();
            // The config flag 双方无敌 is cleared, then the countdown is cut to 0.01 s so it runs out
            // within two frames.
            GameConfig.Instance.双方无敌 = false;
            GameControl.Instance.DaoJiShiTiming = 0.01f;
            game.Frames(2);
            // When the time runs out the enemies are cleared, the battle is Over and the countdown
            // flag is off.
            Assert.Empty(Side(UnitType.Enemy));
            Assert.Equal(BattleState.Over, Mode.battleState);
            Assert.False(GameControl.Instance.daoJiShi);
        }
    }
}
