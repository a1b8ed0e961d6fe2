/*
 * Runs the choice screen of the risk (hi-lo) mini-game, where the player can halve or double the
 * stake, guess small or big, or take the win. The stake is stored as the number of whole bet units
 * captured on entry, times _multi. UpdateSectors recomputes the allowed buttons after every stake,
 * balance or scroll change. A guess stores IsSmallHilo and moves to "WaitRiskHilo"; taking clears
 * the win and returns to "Ready".
 */
using System.Collections.Generic;
using System.Linq;
using FruitSlots._SRC.Data;
using SolreTec.Common.Device;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using UnityEngine;
using static SolreTec.CommonUtils;

namespace FruitSlots._SRC.FSM_PlayerFruit.MiniGame
{
    [State("ReadyHilo")]
    public class SPRiskReady : ASPBaseFruitInput
    {
        /// <summary>
        /// Stake factor relative to the entry win; it starts at 1 and each halve or double click
        /// multiplies it by 0.5 or 2.
        /// </summary>
        private double _multi;
        /// <summary>
        /// Entry win in whole bet units, truncated by integer division: a Win of 505 with a BetCost
        /// of 10 gives 50.
        /// </summary>
        private long _startWinBets;

        public SPRiskReady(int playerIndex) : base(playerIndex)
        {

        }
        [Enter]
        protected void EnterThis()
        {
            PlayerStatus = EFruitPlayerStatus.Ready;
            ResetStartValues();
            Model.Set(this.Field("RiskGameActive"), true);
            UpdateSectors();
            // Sector 115 is take, so taking the win is the default selection.
            SelectBySector(115);
        }

        [Exit]
        void ExitThis()
        {
            SelectSector = 0;
        }

        protected void UpdateSectors()
        {
            var disabledSectors = new List<int>();
            // Halving is blocked once it would leave one unit or less: 2 units at factor 1 halve
            // to 1, so sector 111 is disabled.
            if ((_startWinBets * _multi) * 0.5f <= 1)
                disabledSectors.Add(111);
            // Doubling is blocked when the doubled stake in money exceeds the real balance: 30
            // units at cost 10 doubled is 600, which is more than a balance of 500.
            if (_startWinBets * _multi * 2 * BetCost > BalanceReal)
                disabledSectors.Add(112);
            SelectableSectors = RiskSectors;
            ActiveSectors = RiskSectors.Except(disabledSectors.ToArray()).ToList();
            if (!disabledSectors.Contains(SelectSector))
                SetActiveToSelected(SelectSector);
        }

        protected override void AfterOnWinOffset(long offset)
        {
            base.AfterOnWinOffset(offset);
            UpdateSectors();
            // With less than one bet cost left, the stake can't be kept, so the win is taken
            // automatically.
            if (BalanceReal < BetCost)
                Take();
        }

        void ResetStartValues()
        {
            _multi = 1;
            _startWinBets = Win / BetCost;
        }

        [Bind]
        public void OnDeviceEvent(ECustomInputCode key, bool value)
        {
            if (!CheckAvailableInput())
                return;

            // Only button releases are handled; presses are ignored.
            if (!value)
            {
                switch (key)
                {
                    case ECustomInputCode.ButtonA:
                        Click(CurrentSector);
                        SetInputTime();
                        break;
                    case ECustomInputCode.VerticalLMove:
                    case ECustomInputCode.VerticalRMove:
                        if (CheckScroll(key, value))
                            UpdateSectors();
                        break;
                }
            }
        }

        void Click(int buttonId)
        {
            // Disabled sectors are ignored, so the sound and the action come only from allowed
            // buttons.
            if (!ActiveSectors.Contains(buttonId))
                return;
            Model.EventManager.Invoke("OnSoundManagerPlay", "btn_any");
            switch (buttonId)
            {
                case 111:
                    ChangeBet(0.5f);
                    break;
                case 112:
                    ChangeBet(2);
                    break;
                case 113:
                    ActiveSectors = new List<int> { 113 };
                    Ready(true);
                    break;
                case 114:
                    ActiveSectors = new List<int> { 114 };
                    Ready(false);
                    break;
                case 115:
                    Take();
                    break;
            }
        }

        void ChangeBet(float rate)
        {
            double newMulti = _multi * rate;
            // Example: 50 units halved gives 25, so Win becomes 250 at cost 10 and the balance
            // offset becomes -250.
            long newWin = (long) (_startWinBets * newMulti);
            // The factor and Win stay unchanged when the new stake drops below one unit or the
            // balance check fails.
            if(newWin < 1 || !CheckAvailableBalance(newWin * BetCost, nameof(BalanceReal), errorState: "ReadyHilo"))
                return;
            _multi = newMulti;
            Win = newWin * BetCost;
            Model.Set(this.Field("BalanceOffset"), -Win);

            Model.EventManager.Invoke(Event("WinBetChanged"), Win);

            UpdateSectors();
        }

        void Ready(bool isSmall)
        {
            Model.Set(this.Field("IsSmallHilo"), isSmall);
            Parent.Change("WaitRiskHilo", false);
        }

        void Take()
        {
            // Take clears the double display, the win and the balance offset before it leaves the
            // mini-game.
            Model.EventManager.Invoke(Event("SetDoubleValue"), 0);
            Win = 0;
            Model.Set(this.Field("BalanceOffset"), 0L);
            Parent.Change("Ready", false);
        }
    }
}
