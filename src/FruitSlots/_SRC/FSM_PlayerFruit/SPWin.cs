/*
 * Plays out a won slot round and then offers the risk game. Entry shows the win message and sets
 * the balance offset and tooltip from MyBet. The One steps at 1.0, 2.8 and 3.7 set Win, stop the
 * animation and mark the win as done. The Loop check then waits for Bet status before moving to
 * "ReadyHilo".
 */
using System.Linq;
using UnityEngine;
using FruitSlots._SRC.Data;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using Random = UnityEngine.Random;
using static SolreTec.CommonUtils;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
	[State("WinState")]
	public class SPWin : AStatePlayerBaseFruit
	{
		private bool _winComplete;

		[Enter]
		private void PerformEnter()
		{
			_winComplete = false;
			PlayerStatus = EFruitPlayerStatus.Win;
			long win = (long)MyBet.TotalWin;
			// Example: a total bet of 5 and a win of 60 is more than ten times the bet, so the
			// long animation with 1.25 plays.
			bool longAnim = win > 10 * (long)MyBet.TotalBet;
			Model.EventManager.Invoke(Event("ShowWinMessage"), longAnim, longAnim ? 1.25f : 0.9f);
			Model.Set(this.Field("BalanceOffset"), -win);
			PFruitSlotBetPlace[] places = MyBet.Places.Where(x => x.Win != 0).ToArray();
			// Several winning places show one combined tooltip with count -1 and multiplier 0;
			// otherwise the single place's count and multiplier are shown.
			if(places.Length > 1)
				Model.EventManager.Invoke(Event("ShowTooltip"), -1, BetCost, 0, win);
			else
				Model.EventManager.Invoke(Event("ShowTooltip"), (int)places[0].BetCount, BetCost, places[0].Multi, win);
		}

		[One(1.0f)]
		private void ShowWin()
		{
			Win = (long)MyBet.TotalWin;
		}

		[One(2.8f)]
		private void StopAnim()
		{
			Model.EventManager.Invoke("StopWinAnim");
		}

		[One(3.7f)]
		private void Change()
		{
			_winComplete = true;
		}

		[Loop(0.2f)]
		private void WaitBetState()
		{
			// Both conditions must hold: the win sequence has finished and the next round is
			// taking bets.
			if (GameStatus == EFruitGameStatus.Bet && _winComplete)
			{
				Parent.Change("ReadyHilo", false);
			}
		}

		public SPWin(int playerIndex) : base(playerIndex) { }
	}
}
