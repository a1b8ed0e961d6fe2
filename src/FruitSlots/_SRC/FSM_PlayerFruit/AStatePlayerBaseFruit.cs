/*
 * Shared base of one player's FSM states, where every property reads or writes the model.
 * Per-player fields use keys built from PlayerIndex and the name, and round data (State,
 * NextState, StateResponse, GameStatus, BetCost) uses shared keys. States pass data to each other
 * only through these model fields, so a value one state sets is what the next state reads. Fruit
 * types map to sectors 1 to 8. A failed balance check hands control to the Error state, along with
 * the message and the state to return to.
 */
using System.Collections.Generic;
using System.Linq;
using FruitSlots._SRC.Data;
using FruitSlots._SRC.Field;
using SolreTec;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    /// <summary>A state of one player's FSM: the player's fields in the model, its panel's sectors and its bet.</summary>
    public abstract class AStatePlayerBaseFruit : AState
    {
        public const int CancelSector = 100;
        public static readonly List<int> RiskSectors = new List<int> { 111, 112, 113, 114, 115 };

        protected AStatePlayerBaseFruit(int playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public int PlayerIndex { get; }

        /// <summary>
        /// Both key builders take the player's index, so the same name gives a separate field for
        /// each player.
        /// </summary>
        public string Field(string name) => CommonUtils.Field(PlayerIndex, name);
        public string Event(string name) => CommonUtils.Event(PlayerIndex, name);

        public EFruitPlayerStatus PlayerStatus
        {
            get => Model.Get(Field("PlayerStatus"), EFruitPlayerStatus.Unknown);
            set => Model.Set(Field("PlayerStatus"), value);
        }

        public int SelectSector
        {
            get => Model.Get(Field("SelectSector"), 0);
            set => Model.Set(Field("SelectSector"), value);
        }

        public List<int> ActiveSectors
        {
            get => Model.GetList<int>(Field("ActiveSectors"));
            set => Model.Set(Field("ActiveSectors"), value);
        }

        public List<int> SelectableSectors
        {
            get => Model.GetList<int>(Field("SelectableSectors"));
            set => Model.Set(Field("SelectableSectors"), value);
        }

        /// <summary>Bet units per fruit, not placed yet.</summary>
        public Dictionary<EFruitsType, int> PlayerBets
        {
            // A missing field reads as a new empty dictionary, built afresh on each such read.
            get => Model.Get(Field("PlayerBets"), new Dictionary<EFruitsType, int>());
            set => Model.Set(Field("PlayerBets"), value);
        }

        public PFruitSlotState State => Model.Get<PFruitSlotState>("State");
        public PFruitSlotState CurrentState => Model.Get<PFruitSlotStates>("StateResponse").CurrentState;
        public PFruitSlotState NextState => Model.Get<PFruitSlotState>("NextState");

        /// <summary>This place's bet in the round on show, else in the next round.</summary>
        public PFruitSlotBet MyBet => State?.Bets.FirstOrDefault(b => b.PlaceId == PlayerIndex) ?? NextState?.Bets.FirstOrDefault(b => b.PlaceId == PlayerIndex);

        public bool IsPlayInCurrentState
        {
            get => Model.GetBool(Field("IsPlayInCurrentState"));
            set => Model.Set(Field("IsPlayInCurrentState"), value);
        }

        public EFruitGameStatus GameStatus => Model.Get("GameStatus", EFruitGameStatus.Unknown);
        public int BetCost => Model.Get("BetCost", 0);
        public long BalanceReal => Model.GetLong(Field(nameof(BalanceReal)));

        public long Win
        {
            get => Model.GetLong(Field("Win"));
            set => Model.Set(Field("Win"), value);
        }

        /// <summary>
        /// Cherry (0) maps to sector 1 and Watermelon (7) to sector 8; SPReadyFruit subtracts 1 to
        /// go back.
        /// </summary>
        public static int GetSectorFromFruitType(EFruitsType type) => (int)type + 1;

        public void ChangeSectorActive(int sector, bool active)
        {
            // Removes every copy of the sector, then appends it when active, so it moves to the
            // end: [1, 2, 3] with sector 2 set active gives [1, 3, 2].
            ActiveSectors = ActiveSectors.Where(s => s != sector).Concat(active ? new[] { sector } : new int[0]).ToList();
        }

        /// <summary>True when the balance field covers the amount; else shows the balance error and comes back to errorState.</summary>
        public bool CheckAvailableBalance(long amount, string balanceField, string errorState)
        {
            if (Model.GetLong(Field(balanceField)) >= amount)
                return true;
            // For example, BalanceReal 50 against an amount of 60 lands here. The message and the
            // return state are stored before the change, so SPErrorFruit finds them when it
            // enters.
            Model.Set(Field("Error"), ZalmeNo.Text.Text.Get("app.error.balance"));
            Model.Set(Field("ErrorState"), errorState);
            Parent.Change("Error", false);
            return false;
        }
    }
}
