/*
 * Resolves a hi-lo guess from the server result held in DoubleWin. It picks a display number that
 * agrees with the outcome. On the One(1) step it then moves to "RiskWin", or zeroes the win and
 * moves to "RiskLose".
 */
using FruitSlots._SRC.Data;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using UnityEngine;
using ZalmeNo.Tools;
using static SolreTec.CommonUtils;

namespace FruitSlots._SRC.FSM_PlayerFruit.MiniGame
{
    [State("RiskResultHilo")]
    public class SPRiskResult : AStatePlayerBaseFruit
    {
        private long _win;
        public SPRiskResult(int playerIndex) : base(playerIndex)
        {

        }
        [Enter]
        void PerformEnter()
        {
            Model.Set(this.Field("BalanceOffset"), -Model.GetLong("DoubleWin"));
            _win = Model.GetLong("DoubleWin");
            bool isSmall = Model.Get<bool>(this.Field("IsSmallHilo"));
            // Integer Random.Range excludes the upper bound, so small is 1 to 7 and big is 8 to
            // 14. A win shows a number on the guessed side and a loss shows one on the other side.
            int number = _win > 0
                ? isSmall ? Random.Range(1, 8) : Random.Range(8, 15)
                : !isSmall ? Random.Range(1, 8) : Random.Range(8, 15);
            Model.EventManager.Invoke(Event("DoubleTargetValue"), number);
        }

        [One(1)]
        void SetResult()
        {
            if (_win > 0)
                SetWin();
            else
                SetLose();
        }

        #region R/W
        void SetLose()
        {
            PlayerStatus = EFruitPlayerStatus.Lose;
            Win = 0;
            Parent.Change("RiskLose");
        }
        void SetWin()
        {
            Parent.Change("RiskWin");
        }
        #endregion
    }
}
