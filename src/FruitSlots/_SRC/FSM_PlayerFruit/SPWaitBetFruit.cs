/*
 * Places the player's fruit bets on the server and routes the player by where the server booked
 * them. On entry the player is marked as waiting and, if connected, a new transaction id is made
 * and the bet is sent. Without a connection, the 0.1 step returns to "Ready". The response is
 * checked against the bet lists of the current and next state to choose play, waiting or an error
 * path.
 */
using System;
using System.Linq;
using SolreTec.Common.Internal.Client;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using UnityEngine;
using UniRx;
using FruitSlots._SRC.Data;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
		[State("WaitBet")]
		public class SPWaitBetFruit : AStatePlayerBaseFruit
		{
				/// <summary>
				/// Transaction id made from a new GUID on each connected entry, so every bet
				/// attempt carries its own id.
				/// </summary>
				private Google.Protobuf.ByteString _trx;
				/// <summary>
				/// Subscription to the bet request; it is disposed on disconnect so its callbacks
				/// no longer run.
				/// </summary>
				private IDisposable _request;
				private bool _isNotConnected;


				[Enter]
				private void PerformEnter()
				{
						PlayerStatus = EFruitPlayerStatus.Wait;
						SelectSector = AStatePlayerBaseFruit.CancelSector;
						// Only the sectors of the bet fruits, plus cancel, are active while
						// waiting.
						ActiveSectors = PlayerBets.Select(p => GetSectorFromFruitType(p.Key)).Union(new[] { CancelSector }).ToList();
						_isNotConnected = !GameClient.Instance.Connected;
						if (!_isNotConnected)
						{
								_trx = Google.Protobuf.ByteString.CopyFrom(Guid.NewGuid().ToByteArray());
								PlaceBet();
						}

						Model.Set(this.Field("ShowWaitPlate"), true);
						// True only when the state this seat refers to is the game's current
						// state.
						Model.Set(this.Field("PlayerIsReady"), State.Id == CurrentState.Id);
				}

				[One(0.1f)]
				private void CheckNotConnected()
				{
						if (_isNotConnected)
						{
								Parent.Change("Ready", false);
						}
				}

				[Bind]
				public void OnDisconnect() => _request?.Dispose();

				public void PlaceBet()
				{
						PFruitSlotGameRequest req = new PFruitSlotGameRequest()
						{
								Trx = _trx,
								PlaceBet = new PFruitSlotBet()
								{
										PlaceId = (uint)PlayerIndex,
										StateId = CurrentState.Id
								}
						};
						// Sectors are one-based and server symbols are zero-based, hence the minus
						// one.
						PFruitSlotBetPlace[] places = PlayerBets.Select(kv => new PFruitSlotBetPlace {BetCount = (uint)kv.Value, Symbol = GetSectorFromFruitType(kv.Key) - 1 }).ToArray();
						req.PlaceBet.Places.AddRange(places);
						_request = GameClient.Instance.Request(req).ObserveOnMainThread().OnErrorRetry((Exception error) =>
						{
								// Game status errors and disconnects are rethrown so they reach
								// the error handler directly; any other error is retried up to 8
								// times, 500 ms apart.
								if (error is GameTcpException<PFruitSlotsStatus> ||
								    error is GameTcpException<PDoubleGameStatus> ||
								    error is DisconnectException)
										throw error;
						}, 8, TimeSpan.FromMilliseconds(500)).Subscribe((PClientResponse res) =>
						{
								Log.Debug($"<color=green>Place bet</color> [{PlayerIndex.ToString()}] {res.FruitSlots.States.CurrentState}]");
								// Booked into the running state: the player plays now, or waits
								// for the game while that state is still taking bets.
								if (State.Bets.Any(b => b.PlaceId == PlayerIndex))
								{
										Model.EventManager.Invoke("OnStateActivated", State.Id);
										IsPlayInCurrentState = true;
										Parent.Change((GameStatus == EFruitGameStatus.Bet) ? "WaitGameOrCancel" : "Play", false);
								}
								else if (NextState.Bets.Any(b => b.PlaceId == PlayerIndex))
								{
										// Booked into the next state: the player waits for betting
										// to finish, or for the next round if the game is already
										// past betting.
										Model.EventManager.Invoke("OnStateActivated", NextState.Id);
										Parent.Change((GameStatus == EFruitGameStatus.Bet) ? "WaitGameOrCancel" : "WaitNextRound", false);
								}
								else
								{
										Log.Error("Bet in states not found");
										Parent.Change("Ready", false);
								}
						}, (Exception err) =>
						{
								// Any error that remains after the retry step sends the player
								// back to "Ready".
								Log.Error($"Place Bet Error {err}");
								Parent.Change("Ready", false);
						});
				}

				public SPWaitBetFruit(int playerIndex) : base(playerIndex) { }
		}
}
