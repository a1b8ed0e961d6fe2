// The game's local server: it plays the part of the remote game server (rounds, bets, results, wins,
// the double game and balances) for the client in this process. Its wheel is FruitSlotSector.
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots.LocalServer
{
    public class FruitSlotServerSettings
    {
        /// <summary>The cost of one bet unit, in cents.</summary>
        public ulong BetCost = 10;
        /// <summary>Seconds from a round's first bet to its play: long enough for the round before it to finish its show.</summary>
        public float Countdown = 25;
        /// <summary>Each place's starting balance, in cents.</summary>
        public long StartCredit = 10000;
        public int Places = 5;
        /// <summary>How many doubles a win may go through.</summary>
        public int MaxDoubles = 5;
        public int Seed = Environment.TickCount;
    }

    public class FruitSlotServer
    {
        private const int LuckyBlue = 8;
        private const int LuckyPurple = 9;
        // The wheel as the client lays it out (Reels), client sector order: symbols and the rates it shows.
        private static readonly int[] ClientSymbols = { 5, 7, 2, 2, 3, 3, 1, 6, 6, 8, 3, 5, 5, 7, 0, 0, 3, 1, 1, 4, 4, 9, 3, 7 };
        private static readonly int[] ClientRates = { 0, 0, 50, 0, 0, 3, 0, 0, 3, 0, 0, 3, 0, 0, 3, 0, 0, 3, 0, 3, 0, 0, 0, 3 };
        // Each fruit's own multiplier, paid where its sector shows no rate.
        private static readonly int[] FruitMultipliers = { 10, 5, 10, 2, 10, 5, 10, 5 };

        private readonly FruitSlotServerSettings _settings;
        private readonly Func<float> _clock;
        private readonly Action<PGameEvent> _push;
        private readonly Random _random;
        private readonly Dictionary<uint, long> _balances = new Dictionary<uint, long>();
        private readonly Dictionary<uint, int> _doublesLeft = new Dictionary<uint, int>();
        private PFruitSlotState _current;
        private PFruitSlotState _prev;
        private float _playAt;
        private ulong _lastBetId;

        public FruitSlotServer(FruitSlotServerSettings settings, Func<float> clock, Action<PGameEvent> push)
        {
            _settings = settings;
            _clock = clock;
            _push = push;
            _random = new Random(settings.Seed);
            // Server sector s shows on client sector 23 - s.
            Sectors = Enumerable.Range(0, 24).Select(s => new FruitSlotSector
            {
                Index = s,
                Symbol = ClientSymbols[23 - s],
                Multi = ClientRates[23 - s] > 1 ? ClientRates[23 - s] : ClientSymbols[23 - s] < LuckyBlue ? FruitMultipliers[ClientSymbols[23 - s]] : 0
            }).ToArray();
            _prev = new PFruitSlotState { Id = 1, Sectors = { (uint)_random.Next(Sectors.Length) } };
            _current = new PFruitSlotState { Id = 2 };
        }

        public FruitSlotSector[] Sectors { get; }

        public long Balance(uint place) => _balances.GetValueOrDefault(place, _settings.StartCredit);

        /// <summary>Answers a request from a place (the session); a round whose countdown has ended is played first.</summary>
        public PClientResponse Handle(IMessage request, int sessionId)
        {
            if (_current.ShouldStart && _clock() >= _playAt)
                Play();
            switch (request)
            {
                case PFruitSlotGameRequest game:
                    var status = game.PlaceBet != null ? PlaceBet(game.PlaceBet) : game.CancelBet != null ? CancelBet(game.CancelBet) : Info();
                    return new PClientResponse
                    {
                        FruitSlots = new PFruitSlotGameResponse
                        {
                            Status = status,
                            Info = new PFruitSlotInfo { Bet = _settings.BetCost },
                            States = new PFruitSlotStates { CurrentState = _current.Clone(), PrevState = _prev.Clone() }
                        }
                    };
                case PDoubleGameRequest dbl:
                    return new PClientResponse { Double = Double(dbl.Bet, (uint)sessionId) };
                default:
                    throw new ArgumentException($"Unknown request {request.Descriptor.Name}");
            }
        }

        /// <summary>Announces the balance of each place.</summary>
        private PFruitSlotsStatus Info()
        {
            for (uint place = 1; place <= _settings.Places; place++)
                Credit(place, 0);
            return PFruitSlotsStatus.PFruitSlotStatusOk;
        }

        private PFruitSlotsStatus PlaceBet(PFruitSlotBet bet)
        {
            if (bet.StateId != _current.Id)
                return PFruitSlotsStatus.PFruitSlotStatusWrongState;
            var cost = (long)(bet.Places.Aggregate(0UL, (sum, p) => sum + p.BetCount) * _settings.BetCost);
            if (cost > Balance(bet.PlaceId))
                return PFruitSlotsStatus.PFruitSlotStatusInsufficientBalance;
            var placed = new PFruitSlotBet { Id = ++_lastBetId, PlaceId = bet.PlaceId, StateId = _current.Id, TotalBet = (ulong)cost };
            placed.Places.AddRange(bet.Places.Select(p => new PFruitSlotBetPlace { Symbol = p.Symbol, BetCount = p.BetCount }));
            _current.Bets.Add(placed);
            _doublesLeft.Remove(bet.PlaceId);
            Credit(bet.PlaceId, -cost);
            if (!_current.ShouldStart)
            {
                _current.ShouldStart = true;
                _playAt = _clock() + _settings.Countdown;
            }
            return PFruitSlotsStatus.PFruitSlotStatusOk;
        }

        private PFruitSlotsStatus CancelBet(PFruitSlotBet bet)
        {
            var placed = _current.Bets.FirstOrDefault(b => b.Id == bet.Id && b.PlaceId == bet.PlaceId);
            if (placed == null)
                return _prev.Bets.Any(b => b.Id == bet.Id && b.PlaceId == bet.PlaceId)
                    ? PFruitSlotsStatus.PFruitSlotStatusWrongState
                    : PFruitSlotsStatus.PFruitSlotStatusNotFoundBet;
            if (bet.StateId != placed.StateId)
                return PFruitSlotsStatus.PFruitSlotStatusWrongBetState;
            _current.Bets.Remove(placed);
            _current.ShouldStart = _current.Bets.Count > 0;
            Credit(bet.PlaceId, (long)placed.TotalBet);
            return PFruitSlotsStatus.PFruitSlotStatusOk;
        }

        /// <summary>Stops the wheel on a random sector (a lucky one awards 2 to 4 extra fruit sectors), pays the bets and opens the next round.</summary>
        private void Play()
        {
            var stop = _random.Next(Sectors.Length);
            _current.Sectors.Add((uint)stop);
            if (Sectors[stop].Symbol is LuckyBlue or LuckyPurple)
            {
                var count = _random.Next(2, 5);
                _current.Sectors.AddRange(Sectors.Where(s => s.Symbol < LuckyBlue).OrderBy(_ => _random.Next()).Take(count).Select(s => (uint)s.Index));
            }
            var awarded = _current.Sectors.Select(s => Sectors[s]).Where(s => s.Symbol < LuckyBlue).ToList();
            foreach (var bet in _current.Bets)
            {
                foreach (var place in bet.Places)
                {
                    place.Multi = awarded.Where(s => s.Symbol == place.Symbol).Sum(s => s.Multi);
                    place.Win = place.BetCount * (ulong)place.Multi * _settings.BetCost;
                }
                bet.TotalWin = bet.Places.Aggregate(0UL, (sum, p) => sum + p.Win);
                if (bet.TotalWin == 0)
                    continue;
                _doublesLeft[bet.PlaceId] = _settings.MaxDoubles;
                Credit(bet.PlaceId, (long)bet.TotalWin);
            }
            _prev = _current;
            _current = new PFruitSlotState { Id = _prev.Id + 1 };
        }

        /// <summary>Stakes the bet (at most the balance) on the place's last win: twice the stake or nothing.</summary>
        private PDoubleGameResponse Double(PDoubleGameBet bet, uint place)
        {
            if (bet == null || !_doublesLeft.TryGetValue(place, out var left))
                return new PDoubleGameResponse { Status = PDoubleGameStatus.PDoubleGamesStatusWrongState };
            if (left == 0)
                return new PDoubleGameResponse { Status = PDoubleGameStatus.PDoubleGamesStatusLimitsCountBets };
            var stake = Math.Min((long)bet.Bet, Balance(place));
            if (stake <= 0)
                return new PDoubleGameResponse { Status = PDoubleGameStatus.PDoubleGamesStatusCashout };
            var win = _random.Next(2) == 0 ? 2 * stake : 0;
            if (win > 0)
                _doublesLeft[place] = left - 1;
            else
                _doublesLeft.Remove(place);
            Credit(place, win - stake);
            return new PDoubleGameResponse
            {
                Status = PDoubleGameStatus.PDoubleGamesStatusOk,
                Bet = new PDoubleGameBet { PlaceId = place, Bet = (ulong)stake, Win = (ulong)win }
            };
        }

        private void Credit(uint place, long amount)
        {
            _balances[place] = Balance(place) + amount;
            _push(new PGameEvent { Balance = new PGameEventBalance { Place = place, Amount = _balances[place] } });
        }
    }
}
