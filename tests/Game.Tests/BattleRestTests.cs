// The rest of the battle through the host's scenes: master skills, the auto-skill toggle, quitting, the result
// screen's rewards, the stage map and its nodes, and the player's level-up rewards.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    public class BattleRestTests
    {
        /// <summary>
        /// Casts the current game-mode singleton to the grid-battle mode; the cast throws unless a
        /// grid battle is the active mode, so it is only read once a fight has been entered.
        /// </summary>
        static GameMode_GridBattle Mode => (GameMode_GridBattle)GameMode_Base.Ins;
        /// <summary>
        /// A side's live unit list; callers copy it with ToList before killing units, because a
        /// unit that dies is removed from this list while the loop would still be walking it.
        /// </summary>
        static List<Unit> Side(UnitType type) => RoomDataManager.Ins.GetSameTypeUnitList(type);
        static FightData Fight => BasePrefData<FightData>.Instance;

        /// <summary>
        /// Builds a skill card with the same two 1 arguments that the monster cards built elsewhere
        /// in these tests use.
        /// </summary>
        static FightUnit Skill(int id) => new FightUnit(id, 1, 1, CardType.Skill);

        /// <summary>
        /// Sets up a started fight: a new player holding these cards enters from a monster tile,
        /// presses start and steps one frame; asserting an empty reply makes a failed start stop
        /// the test here rather than in a later assertion.
        /// </summary>
        static GameRun RunningBattle(params FightUnit[] cards)
        {
            var game = NewPlayer(cards);
            game.EnterBattleFromMonsterTile();
            string said = game.Run("click btnStartBattle");
            game.Frames(1);
            Assert.Equal("", said);
            return game;
        }

        [Fact]
        public void MasterSkillTapThenGroundClickCastsAndCoolsDown()
        {
            using var game = RunningBattle(Monster(1), Monster(2), Skill(10009), Skill(10010));
            // Only active buttons count; the grid's inactive children are left out, so the list
            // holds exactly the player's skill cards.
            var buttons = FightSceneUI.Ins.console.gridSkill.GetComponentsInChildren<MasterSkillButton>().Where(b => b.gameObject.activeSelf).ToList();
            // The ids are sorted before comparing because this assertion does not fix the
            // children's order.
            Assert.Equal(new[] { 10009, 10010 }, buttons.Select(b => b.Data.ID).OrderBy(i => i));
            Assert.Equal("", game.Run("click imgIcon#1"));
            Assert.Same(buttons[0], MasterSkillButton.Selected);
            // A press on one frame and a release on the next at the screen centre stand for a
            // click on the ground.
            Input.SetMouse(new Vector2(Screen.width / 2f, Screen.height / 2f), true);
            game.Frames(1);
            Input.SetMouse(new Vector2(Screen.width / 2f, Screen.height / 2f), false);
            // The ground click casts 300 ms later by TimerSystem's clock, which is the wall clock.
            System.Threading.Thread.Sleep(350);
            game.Frames(2);
            // After the cast the tapped button is on cooldown, its skill's trigger count is 1 and
            // the selection is cleared.
            Assert.True(buttons[0].IsCD);
            Assert.Equal(1, GameModel.Instance.SkillTriggerCounts[buttons[0].Data.ID]);
            Assert.Null(MasterSkillButton.Selected);
            // On cooldown a tap no longer selects it; the other skill is tapped and cast the same way.
            game.Run("click imgIcon#1");
            Assert.Null(MasterSkillButton.Selected);
            game.Run("click imgIcon#2");
            Assert.Same(buttons[1], MasterSkillButton.Selected);
            // The second skill is cast directly at the first enemy's position, skipping the mouse
            // and the delay; the per-skill count of 1 and the total of 2 show each cast counted
            // once.
            buttons[1].UseSkill(Side(UnitType.Enemy)[0].transform.position);
            Assert.Equal(1, GameModel.Instance.SkillTriggerCounts[buttons[1].Data.ID]);
            Assert.Equal(2, GameModel.Instance.SkillTriggerCount);
        }

        [Fact]
        public void TwoGroundClicksBeforeTheCastCastTheMasterSkillOnce()
        {
            using var game = RunningBattle(Monster(1), Monster(2), Skill(10009));
            var button = FightSceneUI.Ins.console.gridSkill.GetComponentsInChildren<MasterSkillButton>().Single(b => b.gameObject.activeSelf);
            Assert.Equal("", game.Run("click imgIcon#1"));
            var at = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // Two full clicks, each pressed one frame and released the next, both land inside the
            // 300 ms window before the cast fires.
            Input.SetMouse(at, true); game.Frames(1); Input.SetMouse(at, false); game.Frames(1);
            Input.SetMouse(at, true); game.Frames(1); Input.SetMouse(at, false); game.Frames(1);
            System.Threading.Thread.Sleep(350);
            game.Frames(2);
            // However many ground clicks come before the delayed cast, the skill is triggered
            // once.
            Assert.Equal(1, GameModel.Instance.SkillTriggerCounts[button.Data.ID]);
        }

        [Fact]
        public void AutoSkillToggleSavesTheChoice()
        {
            using var game = RunningBattle(Monster(1), Skill(10009));
            var role = BasePrefData<MapRoleData>.Instance;
            // AutoSkill may start true or false from earlier saves, so the first two clicks pick
            // whichever button flips the current value, then flip it back.
            bool before = role.AutoSkill;
            Assert.Equal("", game.Run(before ? "click CheckActiveObj" : "click CheckHideObj"));
            Assert.Equal(!before, role.AutoSkill);
            Assert.Equal("", game.Run(before ? "click CheckHideObj" : "click CheckActiveObj"));
            Assert.Equal(before, role.AutoSkill);
            // Clicking CheckHideObj always leaves AutoSkill on, whatever the value before.
            Assert.Equal("", game.Run("click CheckHideObj"));
            Assert.True(role.AutoSkill);
            // The saved form is JSON stored in PlayerPrefs under the type's name as the key.
            Assert.Contains("\"AutoSkill\":true", PlayerPrefs.GetString(typeof(MapRoleData).Name));
        }

        [Fact]
        public void QuittingABattleAsksThenGoesBackToMain()
        {
            using var game = RunningBattle(Monster(1), Monster(2));
            // The console's return button is hidden in every state of the fight; its handler is called as the button would.
            FightSceneUI.Ins.console.PauseOnClick();
            // Asking to quit opens the confirm panel; BtnOk loads Main, which shows up both as the
            // last scene request and as the active scene.
            Assert.True(FightSceneUI.Ins.confirmPanel.gameObject.activeSelf);
            Assert.Equal("", game.Run("click BtnOk"));
            game.Frames(10);
            Assert.Equal("Main", SceneManager.Requests.Last());
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.True(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.gameObject.activeInHierarchy);
        }

        [Fact]
        public void AskingTwiceToQuitThenCancellingLetsTheBattleRunOn()
        {
            using var game = RunningBattle(Monster(1), Monster(2));
            float before = Time.timeScale;
            FightSceneUI.Ins.console.PauseOnClick();
            // Asking twice pauses at a time scale of 0; a single cancel brings back the scale from
            // before the first ask.
            FightSceneUI.Ins.console.PauseOnClick();
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("", game.Run("click BtnCancel"));
            Assert.Equal(before, Time.timeScale);
        }

        static GameRun WonBattle()
        {
            var game = RunningBattle(Monster(1), Monster(2));
            // Each enemy takes its max HP plus 1 with no attacker, which is enough to kill it; the
            // 200 frames give the result panel time to open.
            foreach (var u in Side(UnitType.Enemy).ToList()) u.OnDamage((int)u.UnitProperty.maxHp + 1, null);
            game.Frames(200);
            Assert.True(FightSceneUI.Ins.resultPanel.gameObject.activeSelf);
            return game;
        }

        /// <summary>
        /// The total number of copies over every card entry; a reward of random cards is measured
        /// as the rise in this sum.
        /// </summary>
        static int CardCopies => BasePrefData<CardData>.Instance.Data.Sum(c => c.Num);

        [Fact]
        public void ResultNextGrantsGoldAndRandomCardsThenGoesBackToMain()
        {
            using var game = WonBattle();
            var player = BasePrefData<PlayerData>.Instance;
            // The expected amounts come from a fresh CreateRewardDatas call for the chapter and
            // step the fight was entered for; the test relies on it giving the same rewards the
            // result screen grants.
            var rewards = GameControl.Instance.CreateRewardDatas(GameControl.Instance.ToBattleChapter, GameControl.Instance.ToBattleNextStep);
            // RewardParam holds each reward's amount as text; gold and random-card entries are
            // each summed across the list.
            int gold = rewards.Where(r => r.RewardType == (int)RewardType.Gold).Sum(r => int.Parse(r.RewardParam));
            int cards = rewards.Where(r => r.RewardType == (int)RewardType.GetRandomCard).Sum(r => int.Parse(r.RewardParam));
            Assert.True(gold > 0 && cards > 0);
            long gold0 = player.Gold;
            int copies = CardCopies;
            Assert.Equal("", game.Run("click BtnNext"));
            game.Frames(10);
            Assert.Equal(gold, player.Gold - gold0);
            Assert.Equal(cards, CardCopies - copies);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ResultDoubleIsRefusedWithTooFewDiamondsAndPaysTwentyForTwice()
        {
            using var game = WonBattle();
            var player = BasePrefData<PlayerData>.Instance;
            // 19 diamonds is one short of the 20 a double costs: diamonds and gold stay put, the
            // scene stays Fight, and a hint message is shown.
            player.Diamond = 19;
            long gold0 = player.Gold;
            Assert.Equal("", game.Run("click BtnDoubleNext"));
            game.Frames(2);
            Assert.Equal(19, player.Diamond);
            Assert.Equal(gold0, player.Gold);
            Assert.Equal("Fight", SceneManager.GetActiveScene().name);
            Assert.Contains("FightCanvas/wndHintMono/txtMessage: ", game.Run("show"));

            // With 25 diamonds the double goes through: 20 are paid, leaving 5, and gold rises by
            // twice the summed reward, so a 50-gold reward adds 100.
            player.Diamond = 25;
            var rewards = GameControl.Instance.CreateRewardDatas(GameControl.Instance.ToBattleChapter, GameControl.Instance.ToBattleNextStep);
            int gold = rewards.Where(r => r.RewardType == (int)RewardType.Gold).Sum(r => int.Parse(r.RewardParam));
            Assert.Equal("", game.Run("click BtnDoubleNext"));
            game.Frames(10);
            Assert.Equal(5, player.Diamond);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(2 * gold, player.Gold - gold0);
        }

        [Fact]
        public void FinalDefeatLeavesThroughNextToMainWithTheRunReset()
        {
            using var game = RunningBattle(Monster(1));
            // The run's revive is used: this defeat is the final one.
            GameModel.Instance.ReviveCount = 1;
            // Killing every player unit once the revive is spent ends the run with a defeat.
            foreach (var u in Side(UnitType.Player).ToList()) u.OnDamage((int)u.UnitProperty.maxHp + 1, null);
            game.Frames(200);
            Assert.Contains("resultPanel/DefeatPanel/TxtDefeat: Defeat", game.Run("show"));
            Assert.Equal("", game.Run("click BtnNext"));
            game.Frames(10);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            // Going back to Main clears the saved fight units and sets the revive count back to 0.
            Assert.Empty(Fight.Units);
            Assert.Equal(0, GameModel.Instance.ReviveCount);
        }

        [Fact]
        public void StageMapOpensUnderTheFightWithAFloorPerDay()
        {
            using var game = NewPlayer(Monster(1), Monster(2));
            game.EnterBattleFromMonsterTile();
            // Twenty frames are stepped after entering so the stage window has time to be built.
            game.Frames(20);
            var stage = BaseWndSingleton<WndStage, WndStageMono>.Instance;
            Assert.NotNull(stage.mono);
            // All stage buttons from every floor, flattened into one list.
            var buttons = stage.mono.items.SelectMany(f => f.Items).ToList();
            // WndUtil.OpenWnd builds the map under the fight's UI: a floor per day up to the boss on day 20.
            Assert.True(stage.mono.gameObject.activeInHierarchy);
            Assert.Same(FightSceneUI.Ins.transform, stage.mono.transform.parent);
            // Range(0, 21) is days 0 through 20, so the map has 21 floors with no gaps and no
            // repeats.
            Assert.Equal(Enumerable.Range(0, 21), stage.mono.items.Select(f => f.Day).OrderBy(d => d));
            Assert.Contains(buttons, b => b.StageConfigData.Day == 1 && b.StageConfigData.StageType == 1 && b.Text_StageId.text == "1");
            Assert.Contains(buttons, b => b.StageConfigData.Day == 20 && b.StageConfigData.StageType == 1);
        }
    }
}
