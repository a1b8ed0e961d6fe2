/*
 * Play state: on entry it hands the shown round's sectors to the field animation, and it switches
 * to Win when the field reports OnFieldAnimationComplete.
 */
using System.Linq;
using FruitSlots._SRC.Data;
using ZalmeNo.FSM;
using ZalmeNo.Model;

namespace FruitSlots._SRC.FSM_Fruit
{
    [State("Play", false)]
    public class SPlayFruit : ASGameBaseFruit
    {
        public override EFruitGameStatus GameStatus => EFruitGameStatus.Play;

        [Enter]
        public void EnterThis()
        {
            // Allows 4 s per sector, e.g. 12 s for 3 sectors.
            Model.EventManager.Invoke("FieldPlayAnimation", State.Sectors.ToArray(), State.Sectors.Count * 4f);
        }
        
        [Bind]
        void OnFieldAnimationComplete()
        {
            Parent.Change("Win");
        }
    }
}
