// Chapter-map jobs through the host's scenes: walking a tile at one energy a step, and the tile events.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each fact starts its own GameRun through Start or NextTo, and walks by clicking tiles the
    /// way a player would.
    /// </summary>
    public class MapTests
    {
        static MapManager Map => MapManager.Instance;
        static PlayerData Player => BasePrefData<PlayerData>.Instance;

        /// <summary>The map up, past the starting-deck panel (closed as its start button closes it).</summary>
        static GameRun Start()
        {
            // GameControl is a plain static singleton that outlives a GameRun: no camera kept from a battle.
            GameControl.Instance.OldMapCameraPos = 0;
            var game = new GameRun();
            game.Frames(60);
            // The starting-deck panel is closed in code and its popped flag set, the state
            // PickDeck leaves behind, so the map takes the clicks.
            MgrMainUI.Ins.SelectGoToWarPanel.OnClose();
            BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel = true;
            return game;
        }

        /// <summary>
        /// Returns the first tile holding an event of that type; First throws if the chapter has
        /// none.
        /// </summary>
        static MapItem Event(MapElemEventType type) => Map.Items.First(i => i.MapGridData.GetData(MapElemType.MapElemEventData) is MapElemEventData e && e.EType == type);

        /// <summary>
        /// A tile the role can step onto and stop on: no event, no obstacle, and not sea.
        /// </summary>
        static bool Free(MapElemBaseMono t) => t.Manager.MapGridData.GetData(MapElemType.MapElemEventData) == null
            && t.Manager.MapGridData.GetData(MapElemType.MapElemObstacleData) == null && t.baseData.BType != MapElemBaseType.Sea;

        /// <summary>
        /// The tile's base element; the cast gives null when a tile has none, so callers check for
        /// null.
        /// </summary>
        static MapElemBaseMono Base(MapItem item) => (MapElemBaseMono)item.GetItem(MapElemType.MapElemBaseData);

        /// <summary>Saved progress with the role on a free tile next to the target (its neighbours lit).</summary>
        static void StandNextTo(MapItem target)
        {
            // The saved position moves to the first free neighbour, and Refresh places the role
            // there without a walk, spending no energy.
            var next = Map.MapRouteCtrl.GetNeighborList(Base(target)).First(Free);
            BasePrefData<MapRoleData>.Instance.RolePos = next.Data.Index;
            Map.MapRoleCtrl.Role.Refresh();
        }

        /// <summary>Clicks the tile (a mouse press through the main camera) and lets the walk end.</summary>
        static void Walk(GameRun game, MapItem tile, int frames = 90)
        {
            // The click goes through only if Run answers with an empty string; the frames then
            // give the walk and any popup time to finish.
            Assert.Equal("", game.Run("click " + tile.name));
            game.Frames(frames);
        }

        /// <summary>
        /// Every event test starts one step from its target, so a single walk of one energy reaches
        /// it.
        /// </summary>
        static GameRun NextTo(MapElemEventType type, out MapItem tile)
        {
            var game = Start();
            tile = Event(type);
            StandNextTo(tile);
            return game;
        }

        static void Click(GameRun game, string name, int frames = 60)
        {
            Assert.Equal("", game.Run("click " + name));
            game.Frames(frames);
        }

        [Fact]
        public void WalkCostsAnEnergyAStepAndSavesThePlaceAndTooLittleEnergyOpensTheRefill()
        {
            using var game = Start();
            var role = Map.MapRoleCtrl.Role;
            // The tile the role stands on, later the target of the walk that must fail.
            var home = Map.Items.Find(h => h.GetIndex() == role.RolePos);
            var first = Map.MapRouteCtrl.GetNeighborList(Base(home)).First(Free).Manager;
            int energy = Player.Energy;
            // One step to a free neighbour costs exactly one energy.
            Walk(game, first);
            Assert.Equal(energy - 1, Player.Energy);
            // Then two steps at once, over the lit tiles.
            var far = Map.Items.First(i => Base(i) != null && Base(i).baseData.Active && Free(Base(i))
                && Map.MapRouteCtrl.searchRoute(Base(first), Base(i)).Count == 3);
            Walk(game, far);
            Assert.Equal(far.GetIndex(), role.RolePos);
            Assert.Equal(far.GetIndex(), BasePrefData<MapRoleData>.Instance.RolePos);
            Assert.Equal(far.transform.position, role.transform.position);
            Assert.Equal(energy - 3, Player.Energy);
            // The walk saves MapRoleData to PlayerPrefs as JSON, under the type's name, with the
            // new RolePos in it.
            Assert.Contains("\"RolePos\":{\"x\":" + far.GetIndex().x, PlayerPrefs.GetString(typeof(MapRoleData).Name));

            // With no energy left, the walk home is refused: the role stays on the far tile and
            // the energy refill window opens.
            Player.Energy = 0;
            Walk(game, home);
            Assert.Equal(far.GetIndex(), role.RolePos);
            Assert.NotNull(GameObject.Find("WndAddEnergy(Clone)"));
        }

        [Fact]
        public void RouteToAnUnreachableBlockedTileLeavesItBlocked()
        {
            using var game = Start();
            // A blocked tile with no route to it: the search to it, made passable for the search, finds nothing.
            var tile = Map.Items.Select(Base).First(t => t != null && !t.canPass()
                && Map.MapRouteCtrl.GetNeighborList(t).All(n => n == null || !n.canPass()));
            Assert.Empty(GameControl.Instance.GetPossList(tile, true));
            // The search treats the tile as passable only while it runs; afterwards it must be
            // blocked again.
            Assert.False(tile.canPass());
        }

        [Fact]
        public void MonsterAndBossShowTheEnemyAndTheRewards()
        {
            using (var game = NextTo(MapElemEventType.MapElemEventMonster, out var tile))
            {
                Walk(game, tile);
                string shown = game.Run("show");
                Assert.Contains("WndPopMonster(Clone)/TitleTxt: Enemy", shown);
                Assert.Contains("WndPopMonster(Clone)/Grid/RewardPref(Clone)/txtNum: x", shown);
                // Before the battle, the tile stepped from is kept as ToBattleLastSecondStep, and
                // it matches the saved position. The map stays locked while the popup is up.
                Assert.Equal(GameControl.Instance.ToBattleLastSecondStep, BasePrefData<MapRoleData>.Instance.RolePos);
                Assert.True(GameControl.Instance.BanMapOperating);
            }
            using (var game = NextTo(MapElemEventType.MapElemEventBoss, out var tile))
            {
                Walk(game, tile);
                Assert.Contains("WndPopMonster(Clone)/TitleTxt: Boss", game.Run("show"));
            }
        }

        [Fact]
        public void BarracksDraftsOneOfThreeAndRefreshCostsDiamonds()
        {
            using (var game = NextTo(MapElemEventType.MapElemEventFriend, out var tile))
            {
                // The first draft is flagged; picking a card clears the flag and adds exactly one
                // card.
                BasePrefData<MapRoleData>.Instance.FirstRandomCard = true;
                var fight = BasePrefData<FightData>.Instance;
                int cards = fight.Units.Count + fight.UnitBag.Count;
                Walk(game, tile);
                Assert.Contains("SelectCardPanel(Clone)/txtTitle: Choose a card", game.Run("show"));
                var card = GameObject.Find("SelectCardPanel(Clone)").GetComponent<SelectCardPanel>().Items[0];
                // A monster card is clicked by its full path; any other first item goes through a
                // plain click on "click".
                Click(game, card.name == "CardItemMonster(Clone)" ? "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndNewMainMono/SelectCardPanel(Clone)/Pos1/CardItemMonster(Clone)/click" : "click", 120);
                Assert.Equal(cards + 1, fight.Units.Count + fight.UnitBag.Count);
                Assert.False(BasePrefData<MapRoleData>.Instance.FirstRandomCard);
                // The barracks event is removed from the tile once a card is taken.
                Assert.Null(tile.MapGridData.GetData(MapElemType.MapElemEventData));
            }
            using (var game = NextTo(MapElemEventType.MapElemEventFriend, out var tile))
            {
                // Without the first-draft flag the panel offers a paid refresh.
                BasePrefData<MapRoleData>.Instance.FirstRandomCard = false;
                Walk(game, tile);
                Player.Diamond = 0;
                // The hint closes after a second of the wall clock: read at once.
                Assert.Equal("", game.Run("click BtnRefresh"));
                Assert.Contains("Not enough diamonds (you have 0)", game.Run("show"));
                Player.Diamond = 15;
                Click(game, "BtnRefresh");
                // A refresh costs 10 diamonds (15 → 5) and deals three cards again.
                Assert.Equal(5, Player.Diamond);
                Assert.Equal(3, GameObject.Find("SelectCardPanel(Clone)").GetComponent<SelectCardPanel>().Items.Count);
            }
        }

        [Fact]
        public void HotSpringHealsEveryUnit()
        {
            using var game = NextTo(MapElemEventType.MapElemEventHotSpring, out var tile);
            var unit = new FightUnit(1, 1, 1, CardType.Monster);
            // Filled to full health first, so the value saved just below is the target the hot
            // spring must restore.
            unit.ResetHps();
            float full = unit.HPs[0];
            unit.HPs[0] = 1;
            BasePrefData<FightData>.Instance.UnitBag.Add(unit);
            Walk(game, tile);
            Assert.Contains("WndFire(Clone)/Text_Btn1: Heal all units", game.Run("show"));
            Click(game, "Btn1", 120);
            // The unit sits in UnitBag, not in Units, and is still healed back from 1 to full.
            Assert.Equal(full, unit.HPs[0]);
            Assert.Null(tile.MapGridData.GetData(MapElemType.MapElemEventData));
        }

        [Fact]
        public void WishBuysABlessingForDiamondsAndRefusesTooFew()
        {
            using var game = NextTo(MapElemEventType.MapElemEventWish, out var tile);
            Walk(game, tile);
            Assert.Contains("PaoPaoTalk/TxtContent: The wishing well sells a blessing.", game.Run("show"));
            Click(game, "Mask");
            int events = GameEventManager.Instance.Items.Count;
            Player.Diamond = 0;
            // The hint closes after a second of the wall clock: read at once.
            Assert.Equal("", game.Run("click BtnGet"));
            Assert.Contains("Not enough diamonds (you have 0)", game.Run("show"));
            // A refused wish adds no game event.
            Assert.Equal(events, GameEventManager.Instance.Items.Count);
            Player.Diamond = 40;
            Click(game, "BtnGet");
            // The blessing costs 30 diamonds (40 → 10) and adds one game event, after which the
            // map unlocks.
            Assert.Equal(10, Player.Diamond);
            Assert.Equal(events + 1, GameEventManager.Instance.Items.Count);
            Assert.False(GameControl.Instance.BanMapOperating);
        }

        [Theory]
        [InlineData(MapElemEventType.MapElemEventGold)]
        [InlineData(MapElemEventType.MapElemEventDiamond)]
        [InlineData(MapElemEventType.MapElemEventEnergy)]
        public void PickupsGrantTheTilesAmount(MapElemEventType type)
        {
            using var game = NextTo(type, out var tile);
            // The tile's P2 holds the amount granted.
            int amount = tile.MapGridData.GetData(MapElemType.MapElemEventData).P2;
            long gold = Player.Gold, diamond = Player.Diamond;
            int energy = Player.Energy;
            Walk(game, tile, 150);
            Assert.Equal(gold + (type == MapElemEventType.MapElemEventGold ? amount : 0), Player.Gold);
            Assert.Equal(diamond + (type == MapElemEventType.MapElemEventDiamond ? amount : 0), Player.Diamond);
            // Every pickup walk still costs its step: energy ends at −1, plus the amount on an
            // energy tile.
            Assert.Equal(energy - 1 + (type == MapElemEventType.MapElemEventEnergy ? amount : 0), Player.Energy);
            Assert.Null(tile.MapGridData.GetData(MapElemType.MapElemEventData));
        }

        [Fact]
        public void FetterTileAddsItsBondItem()
        {
            using var game = NextTo(MapElemEventType.MapElemEventEquip, out var tile);
            // The tile's DFlag names a fetter, and the fetter config gives the game event that
            // counts as its bond item.
            int fetter = tile.MapGridData.GetData(MapElemType.MapElemEventData).DFlag;
            int gameEvent = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(fetter).GameEventId;
            int count = GameEventManager.Instance.Items.Count(i => i.Data.ID == gameEvent);
            Walk(game, tile);
            Assert.Contains("PaoPaoTalk/TxtContent: You found a bond item.", game.Run("show"));
            Click(game, "Mask");
            // The bond item is counted only after the bubble is closed with Mask.
            Assert.Equal(count + 1, GameEventManager.Instance.Items.Count(i => i.Data.ID == gameEvent));
            Assert.False(GameControl.Instance.BanMapOperating);
        }

        [Fact]
        public void ChestTileOpensTheChestWithItsRewards()
        {
            using var game = NextTo(MapElemEventType.MapElemEventChest, out var tile);
            Walk(game, tile, 150);
            string shown = game.Run("show");
            // The chest's reward panel shows an item name, and the event leaves the tile.
            Assert.Contains("ChestOpenPanel(Clone)/ChestRewardPanel/TxtName: ", shown);
            Assert.Null(tile.MapGridData.GetData(MapElemType.MapElemEventData));
        }

        [Fact]
        public void PortGoesOnToTheNextChapter()
        {
            using var game = NextTo(MapElemEventType.MapElemEventPort, out var tile);
            Walk(game, tile, 150);
            Assert.Equal(2, BasePrefData<MapRoleData>.Instance.RoleChapter);
            Assert.Equal(2, Map.CurShowMapChapter);
            // The role is placed at chapter 2's InitPos from the saved chapter map data and is
            // shown there.
            Assert.Equal(BasePrefData<ChaptersMapData>.Instance.GetMapData(2).InitPos, Map.MapRoleCtrl.Role.RolePos);
            Assert.True(Map.MapRoleCtrl.Role.gameObject.activeSelf);
        }

        [Fact]
        public void RandomEventOffersItsChoices()
        {
            using var game = NextTo(MapElemEventType.MapElemEventRandom, out var tile);
            Walk(game, tile);
            // The random tile opens one of two events; the test checks whichever came up.
            if (GameObject.Find("Event1") != null)
            {
                Assert.Contains("Event1/TitleTxt: Stranger on the road", game.Run("show"));
                long gold = Player.Gold;
                Click(game, "Btn1");
                Assert.Contains("MapEventPanel(Clone)/ResultPanel/DescTxt: You got", game.Run("show"));
                Click(game, "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndNewMainMono/MapEventPanel(Clone)/ResultPanel/Btn");
                // The choice pays out when the result panel's button is pressed, raising gold.
                Assert.True(Player.Gold > gold);
            }
            else
            {
                // Event2: a shop of three offers (equipment for diamonds, materials for gold).
                Assert.Contains("Event2/TitleTxt: Wandering merchant", game.Run("show"));
                Click(game, "Canvas/MgrMainUI/scrollPanel/ScrollRect/gridPanel/wndNewMainMono/MapEventPanel(Clone)/Event2/BtnClose");
                Assert.False(GameControl.Instance.BanMapOperating);
            }
            // Either way the event leaves the tile.
            Assert.Null(tile.MapGridData.GetData(MapElemType.MapElemEventData));
        }
    }
}
