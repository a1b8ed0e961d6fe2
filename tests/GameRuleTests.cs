/*
 * Plays rounds through a Cabinet to check game rules: refused and late bets, the choices in the
 * risk stage, its error exits, where the reels stop, and the tooltip texts. Seeds are picked so
 * the rounds come out as each test needs. Several tests swap GameClient.Instance.Server, the
 * function the client sends its requests through, so the server can move on while the client keeps
 * seeing an older reply.
 */
using System.Linq;
using FruitSlots.Example;
using SolreTec.Common.Device;
using SolreTec.Common.Internal.Client;
using Xunit;
using ZalmeNo.Base;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots.Tests
{
    /// <summary>The rules and branches the features rest on, in the game's code.</summary>
    public class GameRuleTests
    {
        /// <summary>The client's polls get the states of now while the server plays the round on its own: the client's states go stale.</summary>
        private static void PlayRoundBehindTheClientsBack(Cabinet cabinet)
        {
            // A plain poll (no bet, no cancel) is taken now at place 0, and its reply is replayed
            // later.
            var frozen = GameClient.Instance.Server(new PFruitSlotGameRequest(), 0);
            // Only plain polls get the frozen reply. Requests carrying PlaceBet or CancelBet still
            // reach the server, so bets and cancels act on the live round. The swap is not undone
            // here.
            GameClient.Instance.Server = (request, place) => request is PFruitSlotGameRequest { PlaceBet: null, CancelBet: null } ? frozen : cabinet.Server.Handle(request, place);
            cabinet.Run(3);
            // This poll goes straight to the server, past the swapped client function, so the
            // client never sees its reply.
            cabinet.Server.Handle(new PFruitSlotGameRequest(), 0);
        }

        [Fact]
        public void BetRefusedByTheServerGoesBackToReady()
        {
            var cabinet = new Cabinet();
            // Player 2 bets on fruit 1: one right move, then A.
            cabinet.Bet(2, 1);
            cabinet.Until(() => cabinet.Player(2) == "WaitGameOrCancel");
            PlayRoundBehindTheClientsBack(cabinet);
            // Player 1 bets after the round has been played behind the client.
            cabinet.Bet(1, 1);
            cabinet.Until(() => cabinet.Player(1) == "WaitBet", 5);
            cabinet.Run(0.2f);
            Assert.Equal("Ready", cabinet.Player(1));
            // The server still holds the full default credit, so the refused bet took nothing.
            Assert.Equal(10000, cabinet.Server.Balance(1));
        }

        [Fact]
        public void CancelAfterTheRoundPlayedGoesToPlay()
        {
            var cabinet = new Cabinet(seed: 6);
            cabinet.Bet(1, 3);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            PlayRoundBehindTheClientsBack(cabinet);
            // A in WaitGameOrCancel is expected to lead to Play instead of a cancel, because the
            // round has already been played.
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal("Play", cabinet.Player(1));
            // Live polls are restored so the client can follow the round to its win.
            GameClient.Instance.Server = cabinet.Server.Handle;
            cabinet.Until(() => cabinet.Player(1) == "WinState");
        }

        [Fact]
        public void RiskReadyEnablesHalvingAndDoublingByTheWinAndBalance()
        {
            var cabinet = new Cabinet(seed: 2, credit: 80); // all eight fruits: 80 staked, cherry x3 wins 30
            cabinet.Bet(1, 0, 1, 2, 3, 4, 5, 6, 7);
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            // The risk stage is expected to open with sectors 111, 113, 114 and 115 enabled.
            Assert.Equal(new[] { 111, 113, 114, 115 }, cabinet.Field<System.Collections.Generic.List<int>>(1, "ActiveSectors"));
            // Four left moves are expected to land on 111.
            for (var i = 0; i < 4; i++) cabinet.Press(1, ECustomInputCode.VerticalLMove);
            Assert.Equal(111, cabinet.Field<int>(1, "SelectSector"));
            cabinet.Press(1, ECustomInputCode.ButtonA);
            // Win and BalanceOffset move by the same amount with opposite signs: 10 and -10 here,
            // then 30 and -30.
            Assert.Equal((10L, -10L), (cabinet.Field<long>(1, "Win"), cabinet.Field<long>(1, "BalanceOffset")));
            // Once used, 111 is expected to be replaced by 112 among the enabled sectors.
            Assert.Equal(new[] { 112, 113, 114, 115 }, cabinet.Field<System.Collections.Generic.List<int>>(1, "ActiveSectors"));
            cabinet.Press(1, ECustomInputCode.VerticalRMove);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal((30L, -30L), (cabinet.Field<long>(1, "Win"), cabinet.Field<long>(1, "BalanceOffset")));
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            Assert.Equal(115, cabinet.Field<int>(1, "SelectSector"));
            // Choosing 115 is expected to end the risk stage and return to Ready, with both values
            // reset to 0.
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal("Ready", cabinet.Player(1));
            Assert.Equal((0L, 0L), (cabinet.Field<long>(1, "Win"), cabinet.Field<long>(1, "BalanceOffset")));
            Assert.Equal("Place your bets", cabinet.Scene.TooltipTexts[0].text);
        }

        [Fact]
        public void RiskWaitErrorsEndTheRiskGameOrReturnToIt()
        {
            var cabinet = new Cabinet(seed: 2);
            cabinet.Bet(1, 0);
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            // While disconnected, the choice fails and the player is expected to stay in
            // ReadyHilo.
            GameClient.Instance.Connected = false;
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal("ReadyHilo", cabinet.Player(1));
            GameClient.Instance.Connected = true;

            // With no doubles allowed, the same choice is expected to end the risk stage at Ready.
            cabinet = new Cabinet(seed: 2, maxDoubles: 0);
            cabinet.Bet(1, 0);
            cabinet.Until(() => cabinet.Player(1) == "ReadyHilo");
            cabinet.Press(1, ECustomInputCode.VerticalLMove);
            cabinet.Press(1, ECustomInputCode.ButtonA);
            Assert.Equal("Ready", cabinet.Player(1));
        }

        [Theory]
        [InlineData(20u, 3)] // client 3 is below the stop threshold: the last lights wrap around from the end
        [InlineData(2u, 21)]
        public void ReelsStopOnTheClientSectorOfTheServerSector(uint serverSector, int clientSector)
        {
            var cabinet = new Cabinet();
            // The event carries two arguments, an array of server sectors and a duration. The
            // event manager calls only handlers taking two parameters.
            Settings.Model.EventManager.Invoke("FieldPlayAnimation", new[] { serverSector }, 2f);
            // Four seconds is expected to be long enough for the 2-second reel run to stop and
            // show its win effect.
            cabinet.Run(4);
            Assert.Equal(new[] { clientSector }, cabinet.WinningSectors());
        }

        [Fact]
        public void TooltipShowsTheTextOfEachStatusAndResult()
        {
            var cabinet = new Cabinet(seed: 1); // a lucky round: several places win
            var text = cabinet.Scene.TooltipTexts[0];
            cabinet.Bet(1, 0, 1, 2, 3, 4, 5, 6, 7);
            cabinet.Until(() => cabinet.Player(1) == "WaitGameOrCancel");
            Assert.Equal("Waiting for the round", text.text);
            cabinet.Until(() => cabinet.Player(1) == "Play");
            Assert.Equal("Good luck!", text.text);
            cabinet.Until(() => cabinet.Player(1) == "WinState");
            Assert.Equal("Lucky win!", text.text);
            // Four arguments go to player 2's ShowTooltip, ending with a zero long. The second
            // tooltip is expected to read "No win".
            Settings.Model.EventManager.Invoke(SolreTec.CommonUtils.Event(2, "ShowTooltip"), 1, 10, 2, 0L);
            Assert.Equal("No win", cabinet.Scene.TooltipTexts[1].text);
        }
    }
}
