/*
 * Base class for the fruit-slot FSM states, each of which names its own EFruitGameStatus. On
 * entering any derived state, SetStatus copies that status into the model. The setter then
 * broadcasts OnGameStatusChanged to all players. The other accessors read and write model keys
 * that FruitSlotMain and the Init, Ready and Win states fill in.
 */
using FruitSlots._SRC.Data;
using SolreTec.Common.SingleGames;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;

namespace FruitSlots._SRC.FSM_Fruit
{
    public abstract class ASGameBaseFruit : AMainState
    {
        public abstract EFruitGameStatus GameStatus { get; }
        
        public PFruitSlotState StateNext => Model.Get<PFruitSlotState>("NextState");
        public PFruitSlotStates StateResponse => Model.Get<PFruitSlotStates>("StateResponse");

        public PFruitSlotState State
        {
            get => Model.Get<PFruitSlotState>("State");
            set => Model.Set("State", value);
        }

        public EFruitGameStatus GameStatusModel
        {
            get => Model.Get("GameStatus", EFruitGameStatus.Unknown);
            set
            {
                // Comparing first means re-entering a state with the same status sends no second
                // OnGameStatusChanged.
                if (GameStatusModel == value) return;
                Model.Set("GameStatus", value);
                InvokeAllPlayers("OnGameStatusChanged", value);
            }
        }
        
        public ulong LastShowStateId
        {
            // Reads 0 until something stores a value; SInitFruit and SWinFruit write it.
            get => Model.Get("LastShowStateId", (ulong)0);
            set => Model.Set("LastShowStateId", value);
        }

        [Enter]
        protected void SetStatus()
        {
            GameStatusModel = GameStatus;
        }
        
        /// <summary>
        /// state updated
        /// </summary>
        [Bind("OnStateRefresh")]
        public virtual void OnStateRefresh()
        {
            
        }
    }
}
