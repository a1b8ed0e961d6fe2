/*
 * Ends a lost risk round: it plays the lose sound, marks the player as lost and turns the risk
 * game off. On the One(1) step it returns to the main "Ready" state.
 */
using FruitSlots._SRC.Data;
using SolreTec.Common.Device;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using UnityEngine;

namespace FruitSlots._SRC.FSM_PlayerFruit.MiniGame
{
    [State("RiskLose")]
    public class SPRiskLose : AStatePlayerBaseFruit
    {
        public SPRiskLose(int playerIndex) : base(playerIndex)
        {

        }

        [Enter]
        void Enter()
        {
            Model.EventManager.Invoke("OnSoundManagerPlay", "tor_lose");
            PlayerStatus = EFruitPlayerStatus.Lose;
            
            Model.Set(this.Field("RiskGameActive"), false);
        }

        [One(1)]
        void Change()
        {
            Parent.Change("Ready", false);
        }


    }
}
