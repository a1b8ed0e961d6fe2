/*
 * Drives the whole client scene through a Cabinet harness, with one test per feature. Each test
 * builds a new cabinet, places bets or presses buttons for a numbered seat, and then moves the
 * scene forward. Until steps until a condition holds, and Run advances a given number of seconds.
 * The tests then check game and player state names, balances, scene texts and the server state.
 * Chained Until calls make each later check see the state reached by the step before, and the seed
 * picks which server sectors the wheel stops on.
 */
using System.Collections.Generic;
using System.Linq;
using FruitSlots._SRC.Field;
using FruitSlots.Example;
using SolreTec.Common.Device;
using SolreTec.Common.Internal.Client;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalmeNo.Base;

namespace FruitSlots.Tests
{
    /// <summary>The game's features, one test each, through the scene as the start builds it.</summary>
    public class GameplayTests
    {
        [Fact]
        public void GameStartsIntoReady()
        {
            var cabinet = new Cabinet();
            Assert.Equal("Ready", cabinet.Game);
            Assert.Equal("Ready", cabinet.Player(1));
            Assert.Equal(10000, cabinet.Balance(2));
            Assert.Equal("Place your bets", cabinet.Scene.TooltipTexts[0].text);
            Assert.Equal("Ready", cabinet.Scene.StatusTexts[1].text);
            Assert.False(cabinet.Scene.DisconnectMessage.activeSelf);
            // Main returns 1 both for a player count of 6 and for a negative count.
            Assert.Equal(1, Program.Main(new[] { "--players", "6" }));
            Assert.Equal(1, Program.Main(new[] { "--players", "-2" }));
        }

        [Fact]
        public void BetIsPlacedAndShownOnTheReels()
        {
            var cabinet = new Cabinet();
            // Symbol 0 is bet twice and symbol 3 once. The repeated symbol is merged into one
            // place with a count of 2.
            cabinet.Bet(1, 0, 0, 3);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            var bet = cabinet.State.Bets.Single();
            Assert.Equal(new[] { (0, 2u), (3, 1u) }, bet.Places.Select(p => (p.Symbol, p.BetCount)).OrderBy(p => p.Symbol));
            cabinet.Run(0.5f);
            // Three units cost 30, so each bet unit is charged 10.
            Assert.Equal(10000 - 30, cabinet.Balance(1));
            // The sectors showing seat 1's bet icon on their Place1 image must be exactly the
            // cherry and plum sectors, which ties bet symbols 0 and 3 to those fruits on the
            // reels.
            var withIcon = cabinet.Scene.Sectors.Where(s => s.GetComponentsInChildren<Image>().Any(i => i.name == "Place1" && i.enabled && i.sprite.name == "BetIconP1"));
            Assert.Equal(cabinet.Scene.Sectors.Where(s => s.CurrentType is EFruitsType.Cherry or EFruitsType.Plum), withIcon);
        }

        [Fact]
        public void CancelRefundsTheBet()
        {
            // A 30 countdown leaves time to cancel before the round can start.
            var cabinet = new Cabinet(countdown: 30);
            cabinet.Bet(1, 2);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            // Pressing ButtonA while waiting cancels the pending bet.
            cabinet.Press(1, ECustomInputCode.ButtonA);
            cabinet.Until(() => cabinet.Player(1) == "Ready");
            cabinet.Run(0.5f);
            Assert.Equal(10000, cabinet.Balance(1));
            Assert.Empty(cabinet.State.Bets);
            // Once the only bet is cancelled, the server no longer flags the state to start.
            Assert.False(cabinet.State.ShouldStart);
        }

        [Theory]
        [InlineData(6)] // stops on server sector 13, a plum
        [InlineData(1)] // stops on server sector 2, lucky: stars fly to the extra sectors
        public void RoundPlaysAndTheWheelStopsOnTheServersSectors(int seed)
        {
            var cabinet = new Cabinet(seed: seed);
            cabinet.Bet(1, 3);
            cabinet.Until(() => cabinet.Game == "Play");
            // Server sector indices run opposite to the client reels, so server sector s is client
            // sector 23 - s. For example, server 13 becomes client 10 and server 2 becomes client
            // 21.
            var sectors = cabinet.State.Sectors.Select(s => 23 - (int)s).ToList();
            var stars = cabinet.Scene.ReelStars.GetListAll();
            var starSeen = new List<Vector3>();
            cabinet.Until(() =>
            {
                // Active star positions are sampled on every step, because the stars are hidden
                // again soon after the win.
                starSeen.AddRange(stars.Where(s => s.gameObject.activeSelf).Select(s => s.transform.position));
                return cabinet.Game == "Win";
            });
            Assert.Equal(sectors.OrderBy(s => s), cabinet.WinningSectors());
            // Stars fly only when the lucky sector adds extra sectors, so the list has more than
            // one entry.
            Assert.Equal(sectors.Count > 1, starSeen.Count > 0);
            if (sectors.Count > 1)
                Assert.Contains(starSeen, p => (p - cabinet.Scene.Sectors[sectors[1]].transform.position).y is > -0.01f and < 0.01f);
            cabinet.Run(1.5f);
            Assert.All(stars, s => Assert.False(s.gameObject.activeSelf));
        }

        [Fact]
        public void WinShowsTheFormulaAndReachesTheRiskGame()
        {
            var cabinet = new Cabinet(seed: 6);
            cabinet.Bet(1, 3, 3);
            cabinet.Until(() => cabinet.Player(1) == "WinState");
            // The formula reads count × multiplier × unit value: two plum units at plum's own
            // multiplier 2, each unit worth 0.10.
            Assert.Equal("2×2×0.10=0.40", cabinet.Scene.TooltipTexts[0].text);
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            Assert.Equal(40, cabinet.Field<long>(1, "Win"));
            // The 20 staked on two units is charged, and the 40 win is credited.
            Assert.Equal(10000 - 20 + 40, cabinet.Balance(1));
            Assert.Equal("Double or nothing?", cabinet.Scene.TooltipTexts[0].text);
            Assert.Equal(115, cabinet.Field<int>(1, "SelectSector"));
        }
    
        [Fact]
        public void RiskGameWinsAndLoses()
        {
            var cabinet = new Cabinet(seed: 2); // cherry x3 wins 30; the first double wins, the second loses
            // One unit on each of the eight symbols costs 80.
            cabinet.Bet(1, 0, 1, 2, 3, 4, 5, 6, 7);
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            // Two moves followed by ButtonA stake the 30 win in the risk game.
            cabinet.Press(1, ECustomInputCode.ButtonA);
            cabinet.Until(() => cabinet.Player(1) == "RiskWin");
            Assert.Equal(60, cabinet.Field<long>(1, "Win"));
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            // The first double credits a further 30 on top of the 30 round win.
            Assert.Equal(10000 - 80 + 30 + 30, cabinet.Balance(1));
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            cabinet.Until(() => cabinet.Player(1) == "RiskLose");
            Assert.Equal(0, cabinet.Field<long>(1, "Win"));
            cabinet.Until(() => cabinet.Player(1) == "Ready");
            // Losing the second double takes away the 60 that had been credited.
            Assert.Equal(10000 - 80 + 30 + 30 - 60, cabinet.Balance(1));
        }

        [Fact]
        public void UnaffordableBetShowsTheBalanceError()
        {
            // With a credit of 20, two 10-unit bets fit, so the third press is refused.
            var cabinet = new Cabinet(credit: 20);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal("Error", cabinet.Player(1));
            Assert.True(cabinet.Field<bool>(1, "ShowError"));
            Assert.Equal("Not enough balance", cabinet.Field<string>(1, "Error"));
            // After two seconds the error clears, and the pending bets are dropped rather than
            // kept.
            cabinet.Run(2);
            Assert.Equal("Ready", cabinet.Player(1));
            Assert.Empty(cabinet.Field<Dictionary<EFruitsType, int>>(1, "PlayerBets"));
        }

        [Fact]
        public void BetDuringPlayWaitsForTheNextRound()
        {
            var cabinet = new Cabinet(seed: 6);
            cabinet.Bet(1, 3);
            cabinet.Until(() => cabinet.Game == "Play");
            var played = cabinet.State.Id;
            // Seat 2 bets while seat 1's round is playing, so its bet goes to the next state.
            cabinet.Bet(2, 3);
            cabinet.Until(() => cabinet.Player(2) == "WaitNextRound");
            // The queued state is held under NextState, and its id is one above the round now
            // playing.
            Assert.Equal(played + 1, cabinet.Model.Get<ZalmeNo.Internal.Proto.QuadaNia.PFruitSlotState>("NextState").Id);
            cabinet.Until(() => cabinet.Player(2) == "Play");
            Assert.Equal(played + 1, cabinet.State.Id);
            cabinet.Until(() => cabinet.Player(2) is "WinState" or "Lose");
            Assert.Equal(cabinet.State.Bets.Single().TotalWin > 0 ? "WinState" : "Lose", cabinet.Player(2));
        }

        [Fact]
        public void FieldIdleAnimationStartsAfterTenSecondsWithoutBets()
        {
            var cabinet = new Cabinet();
            var glow = cabinet.Scene.Sectors[0].GetComponentsInChildren<Image>().First(i => i.name == "IdleGlow");
            // A real wait past ten seconds comes before advancing the scene, so the idle check
            // sees the delay as elapsed.
            System.Threading.Thread.Sleep(10200);
            cabinet.Run(2.5f);
            Assert.True(cabinet.Model.GetBool("FieldIdleActive"));
            // The idle animation is seen as the glow's alpha dropping below 1.
            Assert.True(glow.color.a < 1);
            cabinet.Bet(1, 0);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            cabinet.Run(0.6f);
            // A bet stops the idle animation within 0.6 seconds.
            Assert.False(cabinet.Model.GetBool("FieldIdleActive"));
        }

        [Fact]
        public void SpaceReloadsTheScene()
        {
            var cabinet = new Cabinet(countdown: 30);
            cabinet.Bet(1, 0);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            var scene = cabinet.Scene;
            var before = EngineHost.RootObjects.ToList();
            EngineHost.Press(KeyCode.Space);
            cabinet.Run(Cabinet.Dt);
            Assert.NotSame(scene, cabinet.Scene);
            // No root object from before the reload survives it.
            Assert.Empty(EngineHost.RootObjects.Intersect(before));
            cabinet.Run(Cabinet.Dt);
            Assert.Equal("Init", cabinet.Game);
            // The bet placed before the reload stays charged on the server, so the rebuilt scene
            // shows 10000 - 10.
            cabinet.Until(() => cabinet.Game == "Ready" && cabinet.Player(1) == "Ready" && cabinet.Balance(1) == 10000 - 10);
        }

        [Fact]
        public void BetWhileDisconnectedReturnsToReady()
        {
            var cabinet = new Cabinet();
            // Disconnecting shows the message at once.
            GameClient.Instance.Connected = false;
            Assert.True(cabinet.Scene.DisconnectMessage.activeSelf);
            cabinet.Bet(1, 0);
            cabinet.Until(() => cabinet.Player(1) == "WaitBet");
            // The bet waits in WaitBet and falls back to Ready within one time unit.
            cabinet.Until(() => cabinet.Player(1) == "Ready", 1);
            GameClient.Instance.Connected = true;
            // The server never took the stake, so seat 1 keeps 10000.
            Assert.Equal(10000, cabinet.Server.Balance(1));
        }
    }
}
