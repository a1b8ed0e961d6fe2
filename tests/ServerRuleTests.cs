/*
 * Checks the local FruitSlotServer's rules directly, without the scene. Each server gets a seed, a
 * five-second countdown and a doubles limit, reads the test's own clock and adds pushed events to
 * a shared list. Info reads the states, and Bet places a seat's bet against a given state id.
 * PlayRound bets on the current state, moves the clock past the countdown and returns the settled
 * round as the previous state. Expected numbers come from seeded rounds, with each bet unit
 * costing 10.
 */
using System.Collections.Generic;
using System.Linq;
using FruitSlots.LocalServer;
using Google.Protobuf;
using Xunit;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots.Tests
{
    /// <summary>The local server's rules, on seeded rounds checked by hand.</summary>
    public class ServerRuleTests
    {
        /// <summary>
        /// The server reads this clock through a lambda, so the tests move time forward by adding
        /// to it.
        /// </summary>
        private float _clock;
        /// <summary>
        /// Receives every event the server pushes, such as balance updates.
        /// </summary>
        private readonly List<PGameEvent> _pushes = new List<PGameEvent>();

        private FruitSlotServer Server(int seed, int maxDoubles = 5) =>
            new FruitSlotServer(new FruitSlotServerSettings { Seed = seed, Countdown = 5, MaxDoubles = maxDoubles }, () => _clock, _pushes.Add);

        private static PFruitSlotGameResponse Game(FruitSlotServer server, PFruitSlotGameRequest request) => server.Handle(request, 0).FruitSlots;
        private static PFruitSlotGameResponse Info(FruitSlotServer server) => Game(server, new PFruitSlotGameRequest { Info = new PFruitSlotInfo() });

        private static PFruitSlotGameResponse Bet(FruitSlotServer server, uint place, ulong stateId, params (int symbol, uint count)[] places)
        {
            var bet = new PFruitSlotBet { PlaceId = place, StateId = stateId };
            bet.Places.AddRange(places.Select(p => new PFruitSlotBetPlace { Symbol = p.symbol, BetCount = p.count }));
            return Game(server, new PFruitSlotGameRequest { PlaceBet = bet });
        }

        private PFruitSlotState PlayRound(FruitSlotServer server, params (int symbol, uint count)[] places)
        {
            // The bet must succeed against the current state id for the round to count.
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusOk, Bet(server, 1, Info(server).States.CurrentState.Id, places).Status);
            // Adding the full countdown of 5 makes the next Info call settle the round.
            _clock += 5;
            return Info(server).States.PrevState;
        }

        [Fact]
        public void WinsPayUnitsTimesMultiTimesBetCostForEachAwardedSector()
        {
            var hardRate = PlayRound(Server(2), (0, 2), (3, 1)); // stops on server 9 = client 14: cherry x3
            Assert.Equal(new uint[] { 9 }, hardRate.Sectors);
            // Symbol 0 with 2 units at rate 3 wins 2 × 3 × 10 = 60. The plum place wins nothing.
            Assert.Equal(new[] { (3, 60UL), (0, 0UL) }, hardRate.Bets[0].Places.Select(p => (p.Multi, p.Win)));
            Assert.Equal((30UL, 60UL), (hardRate.Bets[0].TotalBet, hardRate.Bets[0].TotalWin));

            var ownMultiplier = PlayRound(Server(6), (3, 2)); // server 13 = client 10: plum, no rate shown: plum's own 2
            // Two plum units at plum's own multiplier 2 win 2 × 2 × 10 = 40.
            Assert.Equal((2, 40UL), (ownMultiplier.Bets[0].Places[0].Multi, ownMultiplier.Bets[0].Places[0].Win));

            var server = Server(1);
            // One unit on each of the eight symbols costs 80.
            var lucky = PlayRound(server, Enumerable.Range(0, 8).Select(f => (f, 1u)).ToArray()); // server 2 = client 21: LuckyPurple
            Assert.Equal(2u, lucky.Sectors[0]);
            // The lucky sector comes first and adds two to four extra sectors.
            Assert.InRange(lucky.Sectors.Count, 3, 5);
            var extras = lucky.Sectors.Skip(1).Select(s => server.Sectors[s]).ToList();
            Assert.All(extras, s => Assert.InRange(s.Symbol, 0, 7));
            // Each symbol holds one unit, so the win is the sum of the extra sectors' multipliers
            // times 10.
            Assert.Equal(extras.Sum(s => (long)s.Multi) * 10, (long)lucky.Bets[0].TotalWin);
            Assert.Equal(10000 - 80 + (long)lucky.Bets[0].TotalWin, server.Balance(1));
            // The last balance push for seat 1 matches the server's balance.
            Assert.Equal(server.Balance(1), _pushes.Last(p => p.Balance.Place == 1).Balance.Amount);
        }

        [Fact]
        public void WheelIsReelsLayoutReversedWithItsRates()
        {
            var sectors = Server(1).Sectors;
            // The wheel is the reels reversed, so server sector 23 is client sector 0.
            Assert.Equal((5, 5), (sectors[23].Symbol, sectors[23].Multi)); // client 0: pear, its own 5
            Assert.Equal((2, 50), (sectors[21].Symbol, sectors[21].Multi)); // client 2: orange x50
            // Sectors 2 and 14 are the only ones with symbols of 8 or above.
            Assert.Equal(new[] { 2, 14 }, sectors.Where(s => s.Symbol >= 8).Select(s => s.Index));
        }

        [Fact]
        public void RoundsStartOnlyWithBetsAfterTheCountdown()
        {
            var server = Server(6);
            var first = Info(server).States;
            // A new server starts with state 1 settled and state 2 current but not started.
            Assert.Equal((1UL, 2UL, false), (first.PrevState.Id, first.CurrentState.Id, first.CurrentState.ShouldStart));
            // Without any bets, even 100 seconds do not advance the state.
            _clock += 100;
            Assert.Equal(2UL, Info(server).States.CurrentState.Id);
            Assert.True(Bet(server, 1, 2, (3, 1)).States.CurrentState.ShouldStart);
            // The round starts only once the full countdown after the bet has passed: 4.9 seconds
            // is not enough, 5 is.
            _clock += 4.9f;
            Assert.Equal(2UL, Info(server).States.CurrentState.Id);
            _clock += 0.1f;
            Assert.Equal(3UL, Info(server).States.CurrentState.Id);
        }

        [Fact]
        public void BetAndCancelStatuses()
        {
            var server = Server(6);
            // Betting against state 1, which is no longer current, is rejected.
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusWrongState, Bet(server, 1, 1, (3, 1)).Status);
            // 1001 units cost 10010, which is more than the 10000 balance.
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusInsufficientBalance, Bet(server, 1, 2, (3, 1001)).Status);
            var placed = Bet(server, 1, 2, (3, 1)).States.CurrentState.Bets[0];
            // Seat 2's bet keeps the state flagged to start after seat 1 cancels.
            Bet(server, 2, 2, (4, 1));
            PFruitSlotsStatus Cancel(ulong id, ulong state) => Game(server, new PFruitSlotGameRequest { CancelBet = new PFruitSlotBet { PlaceId = 1, Id = id, StateId = state } }).Status;
            // The cancel checks come in order: an unknown bet id fails first, then a wrong state
            // id, and then the right pair succeeds with a refund.
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusNotFoundBet, Cancel(placed.Id + 1, 2));
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusWrongBetState, Cancel(placed.Id, 1));
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusOk, Cancel(placed.Id, 2));
            Assert.Equal(10000, server.Balance(1));
            Assert.True(Info(server).States.CurrentState.ShouldStart);
            var again = Bet(server, 1, 2, (3, 1)).States.CurrentState.Bets.Last();
            _clock += 5;
            // After the countdown, state 2 has played, so its bets can no longer be cancelled.
            Assert.Equal(PFruitSlotsStatus.PFruitSlotStatusWrongState, Cancel(again.Id, 2));
        }

        [Fact]
        public void DoubleStakesTheLastWinWithItsStatuses()
        {
            PDoubleGameResponse Double(FruitSlotServer server, ulong bet) => server.Handle(new PDoubleGameRequest { Bet = new PDoubleGameBet { PlaceId = 1, Bet = bet } }, 1).Double;
            var server = Server(2);
            // There is no win to double before any round has been played.
            Assert.Equal(PDoubleGameStatus.PDoubleGamesStatusWrongState, Double(server, 30).Status);
            PlayRound(server, (0, 1));
            // A zero stake gets the Cashout status, yet the 30 win can still be staked afterwards.
            Assert.Equal(PDoubleGameStatus.PDoubleGamesStatusCashout, Double(server, 0).Status);
            var won = Double(server, 30); // the next random draw wins
            Assert.Equal((PDoubleGameStatus.PDoubleGamesStatusOk, 30UL, 60UL), (won.Status, won.Bet.Bet, won.Bet.Win));
            // The double credits a further 30 on top of the round's 30.
            Assert.Equal(10000 - 10 + 30 + 30, server.Balance(1));
            Assert.Equal(0UL, Double(server, 60).Bet.Win);
            Assert.Equal(10000 - 10 + 30 + 30 - 60, server.Balance(1));
            // After a loss there is no win left to stake.
            Assert.Equal(PDoubleGameStatus.PDoubleGamesStatusWrongState, Double(server, 60).Status);

            var limited = Server(2, maxDoubles: 0);
            PlayRound(limited, (0, 1));
            // With a doubles limit of 0, even the first double is refused.
            Assert.Equal(PDoubleGameStatus.PDoubleGamesStatusLimitsCountBets, Double(limited, 30).Status);
        }

        [Fact]
        public void MessagesRoundTripAndDescriptorsBuild()
        {
            var response = new PClientResponse { FruitSlots = Info(Server(1)), Double = new PDoubleGameResponse { Bet = new PDoubleGameBet { Win = 40 } } };
            // A response should survive a protobuf encode and decode unchanged.
            Assert.Equal(response, PClientResponse.Parser.ParseFrom(response.ToByteArray()));
            Assert.Equal("PBillingCounter", QuadaniaCommonReflection.Descriptor.MessageTypes[0].Name);
            Assert.Equal("PGameEvent", QuadaniaEventsReflection.Descriptor.FindTypeByName<Google.Protobuf.Reflection.MessageDescriptor>("PGameEvent").Name);
            // Protobuf's JSON form writes 64-bit ids as strings, so id appears quoted while
            // placeId does not.
            Assert.Equal("{ \"id\": \"1\", \"placeId\": 2 }", new PBalloonBet { Id = 1, PlaceId = 2 }.ToString());
            Assert.Equal("PBalloonBet", PBalloonTake.Descriptor.Fields[1].MessageType.Name);
        }
    }
}
