/*
 * Sends the hi-lo stake to the server and waits for the answer while balance updates are locked.
 * The lock is set on entry and cleared on exit, whichever way the state is left. A result stores
 * the server win in DoubleWin and goes to "RiskResultHilo"; an error either leaves the mini-game
 * or returns to its choice screen.
 */
using System;
using FruitSlots._SRC.Data;
using SolreTec;
using SolreTec.Common.Internal.Client;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using ZalmeNo.Tools;
using UniRx;
using UnityEngine;
using static SolreTec.CommonUtils;

namespace FruitSlots._SRC.FSM_PlayerFruit.MiniGame
{
		[State("WaitRiskHilo")]
	public class SPRiskWait : AStatePlayerBaseFruit
	{
		private bool _isSmall;

		[Enter]
		private void PerformEnter()
		{
			Model.Set(this.Field("UpdateBalanceLock"), true);

			PDoubleGameRequest arg = new PDoubleGameRequest()
			{
				Bet = new PDoubleGameBet()
				{
					Bet = (ulong)Math.Clamp(Win, 0L, BalanceReal),
					PlaceId = (uint)PlayerIndex
				}
			};
			GameClient.Instance.Request(req: arg, ct: null, sessionId: PlayerIndex).ObserveOnMainThread()
					.Subscribe(res =>
					{
						// A response without a bet counts as a win of zero, which plays out as a
						// loss.
						long win = (long)(res.Double.Bet?.Win ?? 0UL);
						Model.Set(this.Field("BalanceOffset"), -win);
						Model.Set("DoubleWin", win);
						Parent.Change("RiskResultHilo", false);

					}, delegate (Exception err)
					{
						switch (err)
						{
							case GameTcpException<PDoubleGameStatus> gameTcpException:
								switch (gameTcpException.Status)
								{
									// These three statuses end the risk round and send the player
									// to the main "Ready" state; any other error returns to
									// "ReadyHilo" so the player can choose again.
									case PDoubleGameStatus.PDoubleGamesStatusWrongState:
									case PDoubleGameStatus.PDoubleGamesStatusLimitsCountBets:
									case PDoubleGameStatus.PDoubleGamesStatusCashout:
										Parent.Change("Ready", false);
										break;
									default:
										Parent.Change("ReadyHilo");
										break;
								}
								break;
							default:
								Parent.Change("ReadyHilo");
								break;
						}
					});
		}

		[Exit]
		private void ExitThis()
		{
			Model.Set(this.Field("UpdateBalanceLock"), false);
		}

		public SPRiskWait(int playerIndex) : base(playerIndex) { }
	}
}
