/*
 * Betting state: on entry it adopts NextState as the shown round and starts a timer.
 * CheckIdleActive runs on entry, every 0.5 s and on each change of the activated list. It turns
 * FieldIdleActive on only after 10 s with no activation, bets or ShouldStart for the round. A
 * state refresh moves to Play once the server's PrevState is newer than the last shown round.
 */
using System;
using FruitSlots._SRC.Data;
using SolreTec.Common.SingleGames;
using ZalmeNo;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;
using UnityEngine;

namespace FruitSlots._SRC.FSM_Fruit
{
    
    [State("Ready", false)]
    public class SReadyFruit : ASGameBaseFruit
    {
        public override EFruitGameStatus GameStatus => EFruitGameStatus.Bet;
        
        private DateTime _timeReadyStart;
        
        [Enter]
        public void EnterThis()
        {
            _timeReadyStart = DateTime.Now;
            // Must run before CheckIdleActive, which reads State.
            State = StateNext;
            CheckIdleActive();
        }

        [Bind("OnStateActivatedListChanged")]
        [Loop(0.5f)]
        void CheckIdleActive()
        {
            if (Model.GetList<ulong>("StateActivatedList").Contains(State.Id))
            {
                Model.Set("FieldIdleActive", false);
                return;
            }

            if (State.Bets.Count > 0)
            {
                Model.Set("FieldIdleActive", false);
                return;
            }

            if (State.ShouldStart)
            {
                Model.Set("FieldIdleActive", false);
                return;
            }
            
            // For example, 12 s after entry with nothing else set gives true, while 9 s gives
            // false.
            Model.Set("FieldIdleActive", DateTime.Now.Subtract(_timeReadyStart).TotalSeconds > 10);
        }
        
        [Exit]
        void ExitThis()
        {
            Model.Set("LastStateActivated", false);
            Model.Set("FieldIdleActive", false);
        }
        
        [One(2f)]
        [Bind("OnStateRefresh")]
        public override void OnStateRefresh()
        {
            if (StateResponse.PrevState.Id > LastShowStateId)
            {
                Parent.Change("Play");
            }
        }
    }
}
