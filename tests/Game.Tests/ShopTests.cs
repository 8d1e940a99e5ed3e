/*
 * Drives the shop page and the timer-task window of a running game, clicking scene objects by name
 * through the host's click command. Each test checks the shared PlayerData, DailyShopData and
 * TimeTaskData singletons afterwards. OpenShop and OpenTasks each start a fresh GameRun and bring
 * it to a known page, and tests then set balances directly on those singletons before clicking.
 * Expected values are computed from amounts captured after setup, and frames are advanced after
 * every click so its effects settle before the next check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shop page (ad diamonds, diamonds to gold, daily deals, chests, real-money packs) and the timer tasks.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Re-read on each access, so tests always see the singleton that the running game holds.
        /// </summary>
        static PlayerData Player => BasePrefData<PlayerData>.Instance;

        /// <summary>The main menu up, the shop page chosen through its page button, and a new day for the shop's daily counts.</summary>
        static GameRun OpenShop()
        {
            var game = new GameRun();
            game.Frames(60);
            // First throws if no scroll button carries the shop window, so a missing page button
            // fails here rather than at a later click.
            var button = Object.FindObjectsOfType<ScrollButton>().First(b => b.Data != null && b.Data.WndMono is WndAdShopMono);
            Assert.True(PointerDriver.Click(button.gameObject));
            Player.DiamondChestTime = 0;
            BasePrefData<DailyShopData>.Instance.Timespan = 0;
            // These frames let the page open and react to the cleared timestamps before any test
            // clicks.
            game.Frames(40);
            return game;
        }

        /// <summary>
        /// The timer-task window opened as its tab opens it (WndTimerTaskMono.OpenAsMdiWnd); the scroller holds no task page yet.
        /// </summary>
        static GameRun OpenTasks()
        {
            var game = new GameRun();
            game.Frames(60);
            // The saved task list is emptied before the window opens, so every task starts out
            // unstarted.
            TimeTaskData.Instance.Data.Clear();
            MgrMainUI.Ins.wndTimerTaskMono.OpenAsMdiWnd();
            game.Frames(2);
            return game;
        }

        static void Click(GameRun game, string name)
        {
            // The host's click command prints nothing on success; any text, such as a "no active
            // object" report, fails the assertion.
            Assert.Equal("", game.Run("click " + name));
            game.Frames(2);
        }

        /// <summary>
        /// GameObject.Find only returns active objects, so this is false for both hidden and
        /// missing objects.
        /// </summary>
        static bool Active(string name) => GameObject.Find(name) != null;

        [Fact]
        public void FreeDiamondsByAdFiveADayThenRefused()
        {
            using var game = OpenShop();
            long diamond = Player.Diamond;
            // Five ad clicks at 40 diamonds each should add 200.
            for (int i = 0; i < 5; i++) Click(game, "btnDiamondAd");
            Assert.Equal(diamond + 5 * 40, Player.Diamond);
            Assert.Equal(0, Player.DiamondChestCount);
            // A sixth click pays nothing and raises the hint window instead.
            Click(game, "btnDiamondAd");
            Assert.Equal(diamond + 5 * 40, Player.Diamond);
            Assert.True(WndHint.Instance.IsShow);
        }

        [Fact]
        public void DiamondsToGoldAfterConfirmationAndRefusedWithTooFew()
        {
            using var game = OpenShop();
            Player.Diamond = 300;
            long gold = Player.Gold;
            // Choosing a pack only opens the confirmation; nothing is spent until btnYes is
            // clicked.
            Click(game, "btnGold2");
            Assert.Equal(300, Player.Diamond);
            Click(game, "btnYes");
            Assert.Equal(100, Player.Diamond);
            Assert.Equal(gold + 4320, Player.Gold);
            // 100 diamonds minus 60 leaves 40, and the gold total becomes 4320 + 1440 = 5760.
            Click(game, "btnGold1");
            Click(game, "btnYes");
            Assert.Equal(40, Player.Diamond);
            Assert.Equal(gold + 4320 + 1440, Player.Gold);
            // With only 40 diamonds this exchange is refused and both balances stay unchanged.
            Click(game, "btnGold3");
            Click(game, "btnYes");
            Assert.Equal(40, Player.Diamond);
            Assert.Equal(gold + 5760, Player.Gold);
        }

        [Fact]
        public void CurrencyExchangeCoversAGoldDealsShortfall()
        {
            using var game = OpenShop();
            Player.Gold = 250;
            Player.Diamond = 2;
            Click(game, "Goods2");
            Click(game, "BtnPackagePurchase");
            Assert.True(Active("wndCurrencyExchangeMono"));
            // Two diamonds cannot cover the 250 gold shortfall, so nothing changes.
            Click(game, "btnExchange");
            Assert.Equal(2, Player.Diamond);
            Assert.Equal(250, Player.Gold);
            Player.Diamond = 10;
            // With 10 diamonds, 3 are spent for 300 gold: 250 + 300 - 500 = 50 after the 500-gold
            // deal is paid, and the exchange window closes.
            Click(game, "btnExchange");
            Assert.Equal(7, Player.Diamond);
            Assert.Equal(50, Player.Gold);
            Assert.False(Active("wndCurrencyExchangeMono"));
            // Deal indices follow the goods numbers minus one, so Goods2 is Data[1].
            Assert.True(BasePrefData<DailyShopData>.Instance.Data[1].Purchased);
        }

        [Fact]
        public void DailyDealsBuyRefreshThreeTimesAndRenewNextDay()
        {
            using var game = OpenShop();
            var shop = BasePrefData<DailyShopData>.Instance;
            Player.Diamond = 200;
            long gold = Player.Gold;
            Click(game, "Goods1");
            Click(game, "btnYes");
            // Goods1 costs 10 diamonds (200 to 190) and grants 1000 gold.
            Assert.Equal(190, Player.Diamond);
            Assert.Equal(gold + 1000, Player.Gold);
            Assert.True(shop.Data[0].Purchased);
            // An already bought deal cannot be bought again.
            Click(game, "Goods1");
            Assert.Equal(190, Player.Diamond);

            // RewardParam holds the card id and the card count separated by '_'.
            var card = shop.Data[1].RewardParam.Split('_').Select(int.Parse).ToArray();
            int num = BasePrefData<CardData>.Instance.Get(card[0]).Num;
            Click(game, "Goods2");
            Click(game, "BtnPackagePurchase");
            // The 1000 gold from Goods1 minus the 500 this deal costs gives a net gain of 500.
            Assert.Equal(gold + 500, Player.Gold);
            Assert.Equal(num + card[1], BasePrefData<CardData>.Instance.Get(card[0]).Num);
            Assert.True(shop.Data[1].Purchased);

            for (int i = 0; i < 3; i++) Click(game, "btnDailyRefresh");
            // The three refreshes cost 20 diamonds each (190 to 130), use up the daily count and
            // clear the purchased flags.
            Assert.Equal(130, Player.Diamond);
            Assert.Equal(0, shop.Count);
            Assert.False(shop.Data[0].Purchased);
            // A fourth refresh is refused once the count is 0.
            Click(game, "btnDailyRefresh");
            Assert.Equal(130, Player.Diamond);

            shop.Data[0].Purchased = true;
            // Moving the stored timestamp back a day makes the shop renew within the next frames,
            // restoring 3 refreshes and clearing flags.
            shop.Timespan -= 24 * 3600;
            game.Frames(30);
            Assert.Equal(3, shop.Count);
            Assert.False(shop.Data[0].Purchased);
        }

        [Fact]
        public void ChestShopPaysAndGrantsCoinsAndCards()
        {
            using var game = OpenShop();
            Player.Diamond = 100;
            long gold = Player.Gold;
            int cards = BasePrefData<CardData>.Instance.Data.Sum(c => c.Num);
            Click(game, "ChestItem(Clone)");
            Assert.Contains("RewardCardNumber: 5", game.Run("show"));
            Click(game, "BtnChestBuy");
            // The chest costs 60 diamonds (100 to 40) and grants 200 gold plus 5 cards.
            Assert.Equal(40, Player.Diamond);
            Assert.Equal(gold + 200, Player.Gold);
            Assert.Equal(cards + 5, BasePrefData<CardData>.Instance.Data.Sum(c => c.Num));
            Click(game, "ChestItem(Clone)");
            // A second chest with only 40 diamonds left is refused.
            Click(game, "BtnChestBuy");
            Assert.Equal(40, Player.Diamond);
        }

        [Fact]
        public void RealMoneyPacksShowTheirTextsAndGrantNothing()
        {
            using var game = OpenShop();
            Click(game, "btnPurchase");
            string show = game.Run("show");
            Assert.Contains("purchaseItem1/txtGet: 80", show);
            Assert.Contains("purchaseItem6/txtGet: 14000", show);
            Assert.Contains("purchaseGift/txtGold: x10000", show);
            Assert.Contains("purchaseGift/txtReborn: x5", show);
            long diamond = Player.Diamond, gold = Player.Gold; int revive = Player.ReviveFree;
            // These buttons only show text; none of them changes diamonds, gold or free revives.
            Click(game, "btnGem1");
            Click(game, "btnGift");
            Assert.Equal(diamond, Player.Diamond);
            Assert.Equal(gold, Player.Gold);
            Assert.Equal(revive, Player.ReviveFree);
            Assert.True(Active("purchaseGift"));
        }

        [Fact]
        public void TimerTaskStartWaitClaimAndLimit()
        {
            using var game = OpenTasks();
            long gold = Player.Gold, diamond = Player.Diamond;
            // The claim button stays hidden until the task is started and has run its time.
            Assert.False(Active("btnClaimTask2"));
            Click(game, "btnStartTask2");
            Assert.False(Active("btnStartTask2"));
            game.Frames(20 * 301);
            Click(game, "btnClaimTask2");
            // The ad claim pays double the shown amount: 2 x 500 = 1000 gold, along with 100
            // diamonds.
            Assert.Contains("wndRewardInfoMono/goGrid/Reward/txtNum: x500", game.Run("show"));
            Click(game, "btnInfoAdRecv");
            Assert.Equal(gold + 1000, Player.Gold);
            Assert.Equal(diamond + 100, Player.Diamond);
            // The limited task cools down and the next one of its chain takes its place.
            Assert.False(Active("btnStartTask2"));
            // Slot 1 now holds the next task of the chain, id 30012.
            Assert.Equal(30012, TimeTaskData.Instance.Data[1].Id);
        }

        [Fact]
        public void TimerTaskPaysPartWhenClaimedEarly()
        {
            using var game = OpenTasks();
            long gold = Player.Gold;
            Click(game, "btnStartTask3");
            var info = TimeTaskData.Instance.Get(30021);
            // Moving the stored time back by 7200 makes the task count as partly elapsed, and the
            // broadcast refreshes its texts.
            info.Time -= 7200;
            Messenger.Broadcast("RefreshLocalText");
            game.Frames(2);
            Click(game, "btnClaimTask3");
            Assert.Contains("wndRewardInfoMono/goGrid/Reward/txtNum: x500", game.Run("show"));
            Click(game, "btnInfoRecv");
            // An early claim pays only part of the 500 shown, so the gain is checked to fall
            // between 490 and 500.
            Assert.InRange(Player.Gold - gold, 490, 500);
        }

        [Fact]
        public void FullClaimsSometimesBringTheBonus()
        {
            using var game = OpenTasks();
            bool bonus = false;
            // The bonus offer appears only on some full claims, so the task is repeated up to 20
            // times until it shows.
            for (int i = 0; i < 20 && !bonus; i++)
            {
                Click(game, "btnStartTask1");
                game.Frames(20 * 61);
                Click(game, "btnClaimTask1");
                Click(game, "btnInfoRecv");
                game.Frames(3);
                bonus = Active("btnInfoAdRecv");
            }
            Assert.True(bonus);
            long gold = Player.Gold;
            Click(game, "btnInfoAdRecv");
            Assert.InRange(Player.Gold - gold, 150, 500);
        }
    }
}
