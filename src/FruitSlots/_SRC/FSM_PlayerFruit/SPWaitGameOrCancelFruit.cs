/*
 * Holds a player whose bet is in the betting state until the game starts, with cancel as the only
 * action. Entry enables the cancel sector and exit disables it again. A Play status moves on to
 * "Play", and a released ButtonA goes to "WaitCancelBet".
 */
using System.Linq;
using FruitSlots._SRC.Data;
using SolreTec;
using SolreTec.Common.Device;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using UnityEngine;
using static SolreTec.CommonUtils;
using static ZalmeNo.Tools.Constants;

namespace FruitSlots._SRC.FSM_PlayerFruit
{

    [State("WaitGameOrCancel")]
    public class SPWaitGameOrCancelFruit : AStatePlayerBaseFruit
    {
        	[Enter]
		private void PerformEnter()
		{
		        PlayerStatus = EFruitPlayerStatus.Wait;
				SelectSector = AStatePlayerBaseFruit.CancelSector;
				ActiveSectors = PlayerBets.Select(p => GetSectorFromFruitType(p.Key)).Union(new[] { CancelSector }).ToList();
				ChangeSectorActive(AStatePlayerBaseFruit.CancelSector, true);
				Model.Set(this.Field("ShowWaitPlate"), true);
				Model.Set(this.Field("PlayerIsReady"), true);
		}

		[Exit]
		private void ExitThis()
		{
			ChangeSectorActive(AStatePlayerBaseFruit.CancelSector, false);
		}

        [Bind]
		public void OnGameStatusChanged(EFruitGameStatus state)
		{
			if (state == EFruitGameStatus.Play)
			{
				Parent.Change("Play", false);
			}
		}

        [Bind]
		public void OnDeviceEvent(ECustomInputCode key, bool value)
		{
			// Any ButtonA release cancels, whatever sector is selected.
			if (!value && key == ECustomInputCode.ButtonA)
			{
				Model.EventManager.Invoke("OnSoundManagerPlay", "btn_any");
				Parent.Change("WaitCancelBet", false);
			}
		}

		public SPWaitGameOrCancelFruit(int playerIndex) : base(playerIndex) { }
    }

}
