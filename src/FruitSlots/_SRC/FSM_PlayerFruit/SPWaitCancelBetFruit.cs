/*
 * Asks the server to cancel the player's bet in the current state and routes the player by the
 * outcome. With no bet there is nothing to cancel, so it goes straight to "Ready". Success also
 * returns to "Ready". Statuses that keep the bet in the round send the player to "Play", and a
 * balance error shows a localized message in "Error". Anything else returns to "Ready".
 */
using System;
using FruitSlots._SRC.Data;
using SolreTec.Common.Internal.Client;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal;
using ZalmeNo.Internal.Proto.QuadaNia;
using UnityEngine;
using UniRx;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    [State("WaitCancelBet")]
    public class SPWaitCancelBetFruit : AStatePlayerBaseFruit
    {
        [Enter]
        private void PerformEnter()
        {
            if (MyBet == null)
            {
                Debug.LogWarning("MyBet == null");
                Parent.Change("Ready", false);
                return;
            }

            GameClient.Instance.Request(new PFruitSlotGameRequest()
            {
                CancelBet = new PFruitSlotBet()
                {
                    PlaceId = (uint)PlayerIndex,
                    Id = MyBet.Id,
                    StateId = CurrentState.Id
                }
            }).ObserveOnMainThread().Subscribe((PClientResponse res) =>
            {
                Parent.Change("Ready", false);
            }, (Exception err) =>
            {
                Log.Error(err);
                switch (err)
                {
                    case GameTcpException<PFruitSlotsStatus> gameTcpException:
                        switch (gameTcpException.Status)
                        {
                            // Wrong state, a missing bet and a wrong bet state are all handled as
                            // the bet staying in the round, so the player goes to "Play".
                            case PFruitSlotsStatus.PFruitSlotStatusWrongState:
                            case PFruitSlotsStatus.PFruitSlotStatusNotFoundBet:
                                Parent.Change("Play", false);
                                break;
                            case PFruitSlotsStatus.PFruitSlotStatusWrongBetState:
                                Parent.Change("Play", false);
                                break;
                            case PFruitSlotsStatus.PFruitSlotStatusInsufficientBalance:
                                // The message is stored before the switch so it is already in the
                                // model when "Error" is entered.
                                Model.Set(this.Field("Error"), ZalmeNo.Text.Text.Get("app.error.balance"));
                                Parent.Change("Error", false);
                                break;
                            default:
                                Parent.Change("Ready", false);
                                break;
                        }
                        break;
                    default:
                        Parent.Change("Ready", false);
                        break;
                }
            });
        }

        public SPWaitCancelBetFruit(int playerIndex) : base(playerIndex) { }
    }

}
