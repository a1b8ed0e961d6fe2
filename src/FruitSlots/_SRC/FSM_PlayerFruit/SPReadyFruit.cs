/*
 * Betting state. On entering, it clears the pending bets and makes fruit sectors 1 to 8 selectable
 * and active. Each accepted A event adds one unit on the selected fruit after a balance check.
 * Every accepted input restarts the pause, and two seconds without input sends the bets on to
 * WaitBet.
 */
using System.Collections.Generic;
using System.Linq;
using FruitSlots._SRC.Data;
using FruitSlots._SRC.Field;
using SolreTec.Common.Device;
using ZalmeNo.FSM;
using ZalmeNo.Model;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    /// <summary>Betting: A adds a bet unit on the selected fruit; the bets are placed after a pause with no input.</summary>
    [State("Ready")]
    public class SPReadyFruit : ASPBaseFruitInput
    {
        private const float PlacePause = 2f;
        private static readonly List<int> FruitSectors = Enumerable.Range(0, 8).Select(t => GetSectorFromFruitType((EFruitsType)t)).ToList();

        public SPReadyFruit(int playerIndex) : base(playerIndex) { }

        [Enter]
        private void EnterThis()
        {
            PlayerStatus = EFruitPlayerStatus.Ready;
            PlayerBets = new Dictionary<EFruitsType, int>();
            Model.EventManager.Invoke("OnBetsClear", PlayerIndex);
            SelectableSectors = FruitSectors;
            ActiveSectors = FruitSectors;
            // Otherwise the first fruit sector, 1, is selected.
            if (!FruitSectors.Contains(SelectSector))
                SelectBySector(FruitSectors[0]);
            Model.Set(Field("ShowWaitPlate"), false);
            Model.Set(Field("RiskGameActive"), false);
        }

        [Bind]
        public void OnDeviceEvent(ECustomInputCode key, bool value)
        {
            // Events with value true and events during the input pause are dropped, a scroll
            // consumes the event, and only A goes on.
            if (value || !CheckAvailableInput() || CheckScroll(key, value) || key != ECustomInputCode.ButtonA)
                return;
            var bets = PlayerBets;
            // Checks the total including this unit: bets of 2 and 1 units at BetCost 10 need 40. A
            // failed check goes to Error, and coming back re-enters Ready, which clears the
            // pending bets.
            if (!CheckAvailableBalance((bets.Values.Sum() + 1L) * BetCost, nameof(BalanceReal), errorState: "Ready"))
                return;
            // Reverses GetSectorFromFruitType: sector 3 gives Orange.
            var type = (EFruitsType)(CurrentSector - 1);
            bets[type] = bets.GetValueOrDefault(type) + 1;
            Model.Refresh(Field("PlayerBets"));
            Model.EventManager.Invoke("OnSoundManagerPlay", "btn_any");
            Model.EventManager.Invoke("OnBetsChanged", PlayerIndex, type, bets[type]);
            SetInputTime();
        }

        [Loop(0.1f)]
        private void PlaceBets()
        {
            if (PlayerBets.Count > 0 && TimeSinceInput >= PlacePause)
                Parent.Change("WaitBet");
        }
    }
}
