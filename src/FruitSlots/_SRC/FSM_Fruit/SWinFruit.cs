/*
 * Win state: holds the result for 4.5 s, then returns to Ready, recording the shown round's id and
 * advancing State to NextState on exit.
 */
using FruitSlots._SRC.Data;
using SolreTec.Common.SingleGames;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots._SRC.FSM_Fruit
{
    [State("Win", false)]
    public class SWinFruit : ASGameBaseFruit
    {
        public override EFruitGameStatus GameStatus => EFruitGameStatus.Win;
        
        [Enter]
        public void EnterThis()
        {
            
        }

        [One(4.5f)]
        void PerformChange()
        {
            Parent.Change("Ready");
        }
        
        [Exit]
        public void ExitThis()
        {
            // The old State's id must be read before State is replaced.
            LastShowStateId = State.Id;
            State = StateNext;
        }
    }
}
