/*
 * Shows a won risk round: the server's DoubleWin becomes the player's Win and is announced. On the
 * One(2) step the machine returns to "ReadyHilo", whose entry recomputes the stake units from this
 * new Win.
 */
using FruitSlots._SRC.Data;
using SolreTec;
using SolreTec.Common.Device;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using UnityEngine;
using static SolreTec.CommonUtils;

namespace FruitSlots._SRC.FSM_PlayerFruit.MiniGame
{
    [State("RiskWin")]
    public class SPRiskWin : AStatePlayerBaseFruit
    {
        public SPRiskWin(int playerIndex) : base(playerIndex)
        {

        }
        [Enter]
        void PerformEnter()
        {
            PlayerStatus = EFruitPlayerStatus.Win;
            Win = Model.GetLong("DoubleWin");
            Model.EventManager.Invoke(Event("ShowWinMessage"), Win, 0.9f);
        }

        [One(2)]
        void Change()
        {
            Parent.Change("ReadyHilo", false);
        }
    }
}
