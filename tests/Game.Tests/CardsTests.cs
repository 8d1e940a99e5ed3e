/*
 * Drives the main menu's Cards, Skills and Talent pages through clicks and drags, then checks the
 * saved card, deck, skill-slot and talent data after each step. Most tests start a fresh GameRun,
 * wait 60 frames for the menu and pick a page by its ScrollButton order: 1 for cards, 3 for
 * skills, 4 for talents. The saved singletons hold data from earlier tests in the same process, so
 * each test first sets the gold, copies, levels or slots it depends on. The two theories at the
 * end call CardData.Upgrade directly to pin the cost table by quality and level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Cards tab, the Skills tab and the talents, and the card upgrade rule.</summary>
    public class CardsTests
    {
        static PlayerData Player => BasePrefData<PlayerData>.Instance;
        /// <summary>
        /// The saved card collection; each entry holds an id, a level Lv and a count of spare
        /// copies Num.
        /// </summary>
        static CardData Cards => BasePrefData<CardData>.Instance;

        /// <summary>The main menu up, then the page of that order chosen through its page button.</summary>
        static GameRun Open(int page)
        {
            // Waits 60 frames for the main menu before opening the page.
            var game = new GameRun();
            game.Frames(60);
            OpenPage(game, page);
            return game;
        }

        static void OpenPage(GameRun game, int page)
        {
            // First throws if no page button has that order, which fails the test at once.
            var button = Object.FindObjectsOfType<ScrollButton>().First(b => b.Data.order == page);
            // Click reports whether the button took the click; the page then gets 40 frames before
            // the test reads it.
            Assert.True(PointerDriver.Click(button.gameObject));
            game.Frames(40);
        }

        static void Click(GameRun game, string name)
        {
            // Each click must get an empty reply and is followed by two frames so its handlers
            // run.
            Assert.Equal("", game.Run("click " + name));
            game.Frames(2);
        }

        const string CardPage = "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndCardMono/PageRoot/";
        const string SkillPage = "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndSkillMono/PageRoot/";
        const string TalentPage = "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndTalentMono/PageRoot/";
        /// <summary>
        /// "(Clone)" is the name Unity gives an instantiated object, so the detail windows are
        /// found under their instantiated names.
        /// </summary>
        const string CardDetail = "Canvas/MgrMainUI/TopPanel/WndCardDetail(Clone)/";
        const string SkillDetail = "Canvas/MgrMainUI/TopPanel/WndSkillDetail(Clone)/";

        [Fact]
        public void CardTabListsOwnedAndUnownedCardsSortedByLevelOrQuality()
        {
            using var game = Open(1);
            var mono = MgrMainUI.Ins.wndCardMono;
            // The card list holds monsters with ids up to 10000 and a CastCoin above 0, plus every
            // skill with an id over 10000.
            int monsters = RefMonsterList.Instance.refList.Count(m => m.ID <= 10000 && m.CastCoin > 0);
            int skills = RefSkillConfigList.Instance.refList.Count(s => s.ID > 10000);
            Assert.Equal(monsters + skills, WndCard.Instance.Items.Count);
            // Only cards with a level above 0 are shown in the active grid.
            Assert.Equal(Cards.Data.Count(c => c.Lv > 0), mono.gridActive.childCount);
            int[] levels = Enumerable.Range(0, mono.gridActive.childCount).Select(i => Cards.Get(mono.gridActive.GetChild(i).GetComponent<BaseCardItemUI>().dataId).Lv).ToArray();
            // The default order is by level, highest first, and the sort button reads "By level".
            Assert.Equal(levels.OrderByDescending(l => l), levels);
            Assert.Contains("By level", game.Run("show"));

            // Pressing sort switches to quality, highest first, and the label changes to match.
            Click(game, CardPage + "btnSort");
            int[] qualities = Enumerable.Range(0, mono.gridActive.childCount).Select(i => Quality(mono.gridActive.GetChild(i).GetComponent<BaseCardItemUI>().dataId)).ToArray();
            Assert.Equal(qualities.OrderByDescending(q => q), qualities);
            Assert.Contains("By quality", game.Run("show"));
        }

        /// <summary>
        /// Ids over 10000 are looked up as skills, the rest as monsters.
        /// </summary>
        static int Quality(int id) => id > 10000 ? RefSkillConfigList.Instance.Get(id).Quality : RefMonsterList.Instance.Get(id).Quality;

        [Fact]
        public void CardInfoUpgradeIsRefusedWhenShortThenSpendsGoldAndCopiesForExp()
        {
            using var game = Open(1);
            var wolf = RefMonsterList.Instance.refList.First(m => m.Mark == "战狼");
            int lv = Cards.Get(wolf.ID).Lv;
            Click(game, CardPage + "gridActive/战狼/click");
            Click(game, "InfoBtn");
            Assert.True(WndCardDetail.Instance.IsShow);
            Assert.Equal(wolf.ID, WndCardDetail.Instance.Data.ID);

            // The first upgrade is pressed with whatever gold and copies are held, and the level
            // must stay the same.
            Click(game, CardDetail + "btnUpgrade");
            Assert.Equal(lv, Cards.Get(wolf.ID).Lv);

            int gold = RefUpgradeConfigList.Instance.GetCost(lv, wolf.Quality, UpgradeParms.Gold);
            int copies = RefUpgradeConfigList.Instance.GetCost(lv, wolf.Quality, UpgradeParms.Card);
            // One more copy and 5 more gold than the costs, so after the upgrade exactly 1 copy
            // and 5 gold are left.
            Cards.AddNum(wolf.ID, copies + 1);
            Player.Gold = gold + 5;
            int exp = Player.Exp;
            Click(game, CardDetail + "btnUpgrade");
            Assert.Equal(lv + 1, Cards.Get(wolf.ID).Lv);
            Assert.Equal(1, Cards.Get(wolf.ID).Num);
            Assert.Equal(5, Player.Gold);
            // The experience gained is the Exp cost read at the new level lv + 1, not at the level
            // before.
            Assert.Equal(exp + RefUpgradeConfigList.Instance.GetCost(lv + 1, wolf.Quality, UpgradeParms.Exp), Player.Exp);
            Assert.Contains("Lv." + (lv + 1), game.Run("show"));
        }

        [Fact]
        public void StartingDeckUseAndRemoveThroughTheCardPopupUpToTheChapterSize()
        {
            using var game = new GameRun();
            game.Frames(60);
            var deck = BasePrefData<PrepareWarData>.Instance;
            // The starting deck takes at most 3 cards.
            Assert.Equal(3, GameControl.Instance.MaxGoToWarCount);
            const string grid = "Canvas/MgrMainUI/SelectGoToWarPanel(Clone)/scrollRect/viewPoint/content/gridActive/";
            // The deck is emptied first, so adding a card always has room under the limit.
            foreach (var card in deck.PrepareCards.ToList()) deck.RemoveDataAndSave(card.CardId);
            game.Frames(2);
            int before = deck.PrepareCards.Count;
            Click(game, grid + "战狼/click");
            Click(game, "UseBtn");
            Assert.Contains(deck.PrepareCards, c => c.CardId == RefMonsterList.Instance.refList.First(m => m.Mark == "战狼").ID);
            Assert.Equal(before + 1, deck.PrepareCards.Count);
            // Tapping a card that is already in the deck opens a popup with Remove and no Use.
            Click(game, "Canvas/MgrMainUI/SelectGoToWarPanel(Clone)/scrollRect/viewPoint/content/PreprareCardsRoot/战狼/click");
            Assert.Null(GameObject.Find("UseBtn"));
            Click(game, "RemoveBtn");
            Assert.Equal(before, deck.PrepareCards.Count);
        }

        [Fact]
        public void SkillTabSortsUsesIntoASlotThatIsSavedAndUpgradesThroughTheDetail()
        {
            using var game = Open(3);
            // Every skill slot is cleared before the page is read.
            BasePrefData<PlayerSkill>.Instance.Used = new System.Collections.Generic.List<int>();
            var mono = MgrMainUI.Ins.wndSkillMono;
            var owned = mono.skillsGrid_Active.GetComponentsInChildren<WndItemSkill>().Select(i => i.Data.ID).ToArray();
            // Owned skills are listed by level, highest first, with ties broken by id.
            Assert.Equal(new[] { 10003, 10001, 10002 }.OrderByDescending(id => Cards.Get(id).Lv).ThenBy(id => id), owned);
            Click(game, SkillPage + "scrollRect/viewport/content/titleActive/btnSort");
            owned = mono.skillsGrid_Active.GetComponentsInChildren<WndItemSkill>().Select(i => i.Data.ID).ToArray();
            // After pressing sort the order is fixed: 10003, 10002, 10001.
            Assert.Equal(new[] { 10003, 10002, 10001 }, owned);

            Click(game, SkillPage + "scrollRect/viewport/content/skillsGrid_Active/ItemSkill");
            Assert.True(mono.skillSelection.gameObject.activeSelf);
            Click(game, SkillPage + "skillSelection/btnUse");
            Assert.True(mono.skillSelected.gameObject.activeSelf);
            // Dropping the selected skill on Slot2 fills the middle slot, so Used becomes [0,
            // 10003, 0].
            game.Run("drag " + SkillPage + "skillSelected/skillItemSelected " + SkillPage + "skillsGrid_Current/Slot2");
            game.Frames(2);
            Assert.Equal(new[] { 0, 10003, 0 }, BasePrefData<PlayerSkill>.Instance.Used);
            Assert.False(mono.skillSelected.gameObject.activeSelf);
            // A skill in a slot is no longer listed among the active skills.
            Assert.DoesNotContain(10003, mono.skillsGrid_Active.GetComponentsInChildren<WndItemSkill>().Select(i => i.Data.ID));

            // The slots are saved: the next start shows them as they were left.
            game.Restart();
            OpenPage(game, 3);
            Assert.Equal(new[] { 0, 10003, 0 }, BasePrefData<PlayerSkill>.Instance.Used);
            Assert.DoesNotContain(10003, MgrMainUI.Ins.wndSkillMono.skillsGrid_Active.GetComponentsInChildren<WndItemSkill>().Select(i => i.Data.ID));
            Click(game, SkillPage + "skillsGrid_Current/Slot2");
            Assert.True(WndSkillDetail.Instance.IsShow);
            Assert.Equal(10003, WndSkillDetail.Instance.Data.ID);
            int lv = Cards.Get(10003).Lv;
            Click(game, SkillDetail + "btnUpgrade");
            Assert.Equal(lv, Cards.Get(10003).Lv);
            // The costs are read with quality 3 for skill 10003, and gold is set to exactly the
            // gold cost, so 0 is left after the upgrade.
            Cards.AddNum(10003, RefUpgradeConfigList.Instance.GetCost(lv, 3, UpgradeParms.Card));
            Player.Gold = RefUpgradeConfigList.Instance.GetCost(lv, 3, UpgradeParms.Gold);
            Click(game, SkillDetail + "btnUpgrade");
            Assert.Equal(lv + 1, Cards.Get(10003).Lv);
            Assert.Equal(0, Player.Gold);
        }

        [Fact]
        public void TalentUpgradeForGoldShowsTheResultAndAShortfallOpensTheExchange()
        {
            using var game = new GameRun();
            game.Frames(60);
            // Level 3 opens the talent page; the level-up panels' end (LEVEL_UP_OVER) refreshes the page locks.
            // (The player's data outlives the run in this process, so the level is put back at the end.)
            int level = Player.Level;
            Player.Level = 3;
            // The finally puts the player's level back even when an assertion fails partway.
            try { TalentPageUpgrades(game); } finally { Player.Level = level; }
        }

        static void TalentPageUpgrades(GameRun game)
        {
            // The broadcast makes the page locks read the level again, so the talent button is
            // unlocked at level 3.
            Messenger<int>.Broadcast("LEVEL_UP_OVER", 3);
            var talentButton = Object.FindObjectsOfType<ScrollButton>().First(b => b.Data.order == 4);
            Assert.False(talentButton.IsLock);
            // The talent level and all rolled talents are reset so the upgrade starts from level
            // 0.
            BasePrefData<TalentData>.Instance.Level = 0;
            BasePrefData<TalentData>.Instance.Data.Clear();
            Assert.Equal(3, Player.Level);
            OpenPage(game, 4);
            Assert.True(MgrMainUI.Ins.wndTalentMono.gameObject.activeInHierarchy);

            // With no gold the upgrade is refused, the level stays 0 and the currency exchange
            // window opens.
            Player.Gold = 0;
            Click(game, TalentPage + "btnUpgrade");
            Assert.Equal(0, BasePrefData<TalentData>.Instance.Level);
            Assert.True(MgrMainUI.Ins.wndCurrencyExchangeMono.gameObject.activeSelf);

            // With 600 gold the upgrade takes 500, leaving 100; 400 frames let the roll and its
            // result window finish.
            Player.Gold = 600;
            Click(game, TalentPage + "btnUpgrade");
            game.Frames(400);
            Assert.Equal(1, BasePrefData<TalentData>.Instance.Level);
            Assert.Equal(1, BasePrefData<TalentData>.Instance.GetInfo(1).Level);
            Assert.Equal(100, Player.Gold);
            Assert.True(WndTalentResult.Instance.IsShow);
            Click(game, "btnClose");
            Assert.False(WndTalentResult.Instance.IsShow);
            Assert.Contains("Lv.1", game.Run("show"));
        }

        [Fact]
        public void TalentRetryByAdTakesBackTheLevelAndRollsAgain()
        {
            using var game = new GameRun();
            game.Frames(60);
            var talent = BasePrefData<TalentData>.Instance;
            talent.Level = 0;
            talent.Data.Clear();
            // Upgrade(1) brings the talents to level 1 before the click upgrades them to 2.
            talent.Upgrade(1);
            Player.Gold = 1000;
            WndTalent.Instance.UpgradeOnClick(false);
            game.Frames(400);
            Assert.Equal(2, talent.Level);
            Assert.True(WndTalentResult.Instance.IsShow);
            // Retrying takes back the last roll and rolls again: the level stays 2 and the
            // per-talent levels still add up to 2.
            Click(game, "btnRetry");
            game.Frames(400);
            Assert.Equal(2, talent.Level);
            Assert.Equal(2, talent.Data.Sum(d => d.Level));
            Assert.True(WndTalentResult.Instance.IsShow);
        }

        /// <summary>
        /// Arguments are quality, current level, gold cost, copy cost and experience gained; for
        /// example a quality-3 card at level 2 costs 150 gold and 2 copies and gives 30 experience.
        /// </summary>
        [Theory]
        [InlineData(2, 1, 100, 2, 20)]
        [InlineData(3, 2, 150, 2, 30)]
        [InlineData(4, 3, 200, 2, 40)]
        [InlineData(5, 4, 250, 2, 50)]
        [InlineData(2, 5, 500, 10, 60)]
        public void UpgradeCostsGoldAndCopiesByQualityAndLevel(int quality, int lv, int gold, int copies, int exp)
        {
            using var game = new GameRun();
            game.Frames(60);
            int id = RefMonsterList.Instance.refList.First(m => m.Quality == quality && m.CastCoin > 0).ID;
            Cards.Data.RemoveAll(c => c.Id == id);
            Cards.Data.Add(new Info { Id = id, Lv = lv, Num = copies });
            Player.Gold = gold;
            Player.Exp = 0;
            // Gold and copies are set to exactly the cost, so both fall to 0 after the upgrade.
            Assert.True(Cards.Upgrade(id));
            Assert.Equal(lv + 1, Cards.Get(id).Lv);
            Assert.Equal(0, Cards.Get(id).Num);
            Assert.Equal(0, Player.Gold);
            Assert.Equal(exp, Player.Exp);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UpgradeIsRefusedWithTooLittleGoldOrTooFewCopies(bool shortOfGold)
        {
            using var game = new GameRun();
            game.Frames(60);
            int id = RefSkillConfigList.Instance.refList.First(s => s.Quality == 4).ID;
            Cards.Data.RemoveAll(c => c.Id == id);
            // A quality-4 skill at level 3 needs 200 gold and 2 copies; each case leaves exactly
            // one of these 1 short.
            Cards.Data.Add(new Info { Id = id, Lv = 3, Num = shortOfGold ? 2 : 1 });
            Player.Gold = shortOfGold ? 199 : 200;
            // A refused upgrade changes nothing: level, copies and gold all stay as they were.
            Assert.False(Cards.Upgrade(id));
            Assert.Equal(3, Cards.Get(id).Lv);
            Assert.Equal(shortOfGold ? 2 : 1, Cards.Get(id).Num);
            Assert.Equal(shortOfGold ? 199 : 200, Player.Gold);
        }
    }
}
