/*
 * Runs one player's seat in the fruit slot game: it builds the player's state machine, feeds model
 * events into it and pushes status changes out to UI components. Subscribers are gathered once at
 * awake. Bind and Unbind attach and detach the same two model listeners. Game status and win
 * offset changes reach the machine as named invokes that the state classes handle.
 */
using ZalmeNo.Base;
using ZalmeNo.Internal;
using ZalmeNo.Model;
using System.Collections.Generic;
using System;
using FruitSlots._SRC.Data;
using System.Linq;
using FruitSlots._SRC.MainMenu;
using SolreTec;
using SolreTec.SingleGameCommon.Players;
using UnityEngine;
using static SolreTec.CommonUtils;
using Tools = ZalmeNo.Tools;
using SolreTec.Common.Internal.Client;
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    public class FruitsPlayerMain : PlayerMain
    {
		[SerializeField]
		private RectTransform winTarget;
		[SerializeField]
		private TooltipController[] tooltipControllers;

		private List<IFruitPlayerStatusSubscriber> _statusSubscribers;

        /// <summary>
        /// The true argument also collects inactive children, and components on this object are
        /// added as well; the disconnect message is cleared so a new seat starts without it.
        /// </summary>
        [OnAwake]
        protected void GetStateSubscribes()
        {
			_statusSubscribers = GetComponentsInChildren<IFruitPlayerStatusSubscriber>(true).ToList();
            _statusSubscribers.AddRange(GetComponents<IFruitPlayerStatusSubscriber>());
			DisconnectMessage.SetDisconnect(false);
        }

        /// <summary>
        /// Registers the main round states and the risk mini-game states. The machine starts in
        /// "Init", so the Start call must name a registered state.
        /// </summary>
        protected override ZalmeNo.FSM.FSM CreatePlayerFsm(int playerIndex)
		{
			ZalmeNo.FSM.FSM result = new ZalmeNo.FSM.FSM();
			result.Add(new FSM_PlayerFruit.SPInitFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPReadyFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPErrorFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPLoseFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPPlayFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPWaitBetFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPWaitCancelBetFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPWaitGameOrCancelFruit(playerIndex));
			result.Add(new FSM_PlayerFruit.SPWaitNextRound(playerIndex));
			result.Add(new FSM_PlayerFruit.SPWin(playerIndex));

            //mini-game risk game:
			result.Add(new FSM_PlayerFruit.MiniGame.SPRiskReady(playerIndex));
			result.Add(new FSM_PlayerFruit.MiniGame.SPRiskWait(playerIndex));
			result.Add(new FSM_PlayerFruit.MiniGame.SPRiskResult(playerIndex));
			result.Add(new FSM_PlayerFruit.MiniGame.SPRiskLose(playerIndex));
            result.Add(new FSM_PlayerFruit.MiniGame.SPRiskWin(playerIndex));

            result.Start("Init");
			return result;
		}

		protected override void SetIndexToComponents()
		{
			base.SetIndexToComponents();
			// Index is used as one-based: player 1 uses the first tooltip controller, so the array
			// needs at least Index entries.
			tooltipControllers.ElementAt(Index - 1).Initialize(Index, winTarget);
		}

        protected override void Bind()
		{
			base.Bind();
			// Each listener added here is removed in Unbind with the same key and delegate;
			// without that pairing, repeated binds would stack handlers.
			Model.EventManager.AddAction(Tools.Constants.OnChanged(Field(Index, "PlayerStatus")), OnPlayerStatusChanged);
			Model.EventManager.AddAction<long>(Event(Index, "WinOffset"), WinOffset);
        }

		protected override void Unbind()
		{
			base.Unbind();
			Model.EventManager.RemoveAction(Tools.Constants.OnChanged(Field(Index, "PlayerStatus")), OnPlayerStatusChanged);
			Model.EventManager.RemoveAction<long>(Event(Index, "WinOffset"), WinOffset);
		}

		[Bind]
		private void OnGameStatusChanged(EFruitGameStatus fruitGameStatus)
		{
			// The name "OnGameStatusChanged" matches the [Bind] handlers in the wait states, which
			// switch state on the new status.
			Fsm.Invoke("OnGameStatusChanged", fruitGameStatus);
		}

		private void WinOffset(long offset)
		{
			Fsm.Invoke("OnWinOffset", offset);
		}

        private void OnPlayerStatusChanged()
        {
			// Falls back to Unknown when the field has no value, and every subscriber receives the
			// same status.
			EFruitPlayerStatus status = Model.Get<EFruitPlayerStatus>(Field(Index, "PlayerStatus"), EFruitPlayerStatus.Unknown);
			_statusSubscribers.ForEach(s => s.SetPlayerStatus(status));
        }
    }
}
