/*
 * Holds a player whose bet is booked for the next state. Entry clears PlayerIsReady and
 * IsPlayInCurrentState. When the game returns to Bet status the player moves to
 * "WaitGameOrCancel", and a released ButtonA asks to cancel. The cancel sector is enabled only
 * while in this state.
 */
using FruitSlots._SRC.Data;
using SolreTec.Common.Device;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using UnityEngine;
using static SolreTec.CommonUtils;

namespace FruitSlots._SRC.FSM_PlayerFruit
{

    [State("WaitNextRound")]
	public class SPWaitNextRound : AStatePlayerBaseFruit
	{
		public SPWaitNextRound(int playerIndex) : base(playerIndex) { }

		[Enter]
		private void EnterThis()
		{
			ChangeSectorActive(CancelSector, true);
			Model.Set(this.Field("ShowWaitPlate"), true);
			Model.Set(this.Field("PlayerIsReady"), false);
			this.IsPlayInCurrentState = false;
		}

		[Exit]
		private void ExitThis()
		{
			ChangeSectorActive(CancelSector, false);
		}

		[Bind]
		public void OnGameStatusChanged(EFruitGameStatus state)
		{
			if (state == EFruitGameStatus.Bet)
			{
				Parent.Change("WaitGameOrCancel", false);
			}
		}

		[Bind]
		public void OnDeviceEvent(ECustomInputCode key, bool value)
		{
			if (!value && key == ECustomInputCode.ButtonA)
			{
				Model.EventManager.Invoke("OnSoundManagerPlay", "btn_any");
				Parent.Change("WaitCancelBet", false);
			}
		}
	}
}
