/*
 * Builds the shared game model and the round FSM on awake, starts the FSM at Init and advances it
 * every frame. While connected, it asks the server for fruit-slot info every half second.
 * OnGameResponse turns each response that carries states into the model keys State, NextState and
 * StateResponse, then fires OnStateRefresh. Game events are relayed to each player FSM under
 * playerfsms. Recently activated round ids are kept in a short list that SReadyFruit reads.
 */
using System.Collections.Generic;
using System.Linq;
using SolreTec;
using SolreTec.Common.Internal.Client;
using UniRx;
using SolreTec.Common.GameComponents;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;
using ZalmeNo.Tools;
using UnityEngine;

namespace FruitSlots._SRC.FSM_Fruit
{
    public class FruitSlotMain: MonoBehaviourExtBind
    {
        [OnAwake]
        void Init()
        {
            Settings.Model = new GameModel(new Dictionary<string, object>
            {
                ["MaxPlayerCount"] = 5
            });
            
            Settings.Fsm = new FSM();
            
            Model.Set("StateActivatedList", _activatedStates);
            
            CreateFsm(Settings.Fsm);
        }

        protected virtual void CreateFsm(FSM fsm)
        {
            fsm.Add(new SInitFruit());
            fsm.Add(new SReadyFruit());
            fsm.Add(new SPlayFruit());
            fsm.Add(new SWinFruit());

            CommonUtils.AddServiceStates(Settings.Fsm);
        }
        
        [OnStart]
        void StartFsm()
        {
            Settings.Fsm.Start("Init");
            
            Cursor.visible = false;
            
            Settings.Model.EventManager.AddAction<ZalmeNo.Internal.Proto.QuadaNia.PGameEvent>("OnGameEvent", SendFruitSlotEvent);
        }
        
        void SendFruitSlotEvent(ZalmeNo.Internal.Proto.QuadaNia.PGameEvent slotEvent)
        {   
            Model.Get("playerfsms", new List<FSM>()).ForEach(fsm => { fsm.Invoke("OnGameEvent", slotEvent); });
        }
        
        [OnDestroy]
        void DestroyThis()
        {
            Settings.Model.EventManager.RemoveAction<ZalmeNo.Internal.Proto.QuadaNia.PGameEvent>("OnGameEvent", SendFruitSlotEvent);
        }
        
        [OnUpdate]
        void UpdateFsm()
        {
            Settings.Fsm?.Update(Time.deltaTime);

            if (Input.GetKeyDown(KeyCode.Space))
            {
                SceneLogger.ChangeScene("GAME_FruitsSlot");
            }
        }
        private float _pollTime;

        /// <summary>Polls the states while the game runs, so that the end of a round is seen.</summary>
        [OnUpdate]
        void PollStates()
        {
            // The timer keeps growing while disconnected, so the first connected frame after a gap
            // sends a request at once; at 60 fps a request goes out about every 30 frames.
            if ((_pollTime += Time.deltaTime) < 0.5f || !GameClient.Instance.Connected) return;
            _pollTime = 0;
            // No handler is passed, so this subscription ignores the reply.
            GameClient.Instance.Request(new PFruitSlotGameRequest { Info = new PFruitSlotInfo() }).Subscribe();
        }

        /// <summary>Keeps the round on show (State) and the one after it (NextState) from every response with the states.</summary>
        [Bind]
        void OnGameResponse(PClientResponse response)
        {
            var states = response.FruitSlots?.States;
            if (states == null) return;
            var state = Model.Get<PFruitSlotState>("State");
            // Keeps the shown round stable. If CurrentState or PrevState has the same Id as State,
            // that fresh copy replaces it; otherwise the old State stays. Only when there is no
            // State yet does CurrentState become it. For example, State Id 7 with PrevState 7 and
            // CurrentState 8 picks PrevState.
            state = new[] { states.CurrentState, states.PrevState }.FirstOrDefault(s => s.Id == state?.Id) ?? state ?? states.CurrentState;
            Model.Set("StateResponse", states);
            Model.Set("State", state);
            // The next round is PrevState when it is newer than the shown one, else CurrentState:
            // shown 7 with PrevState 7 and CurrentState 8 gives 8, while shown 6 with PrevState 7
            // gives 7.
            Model.Set("NextState", states.PrevState.Id > state.Id ? states.PrevState : states.CurrentState);
            Settings.Fsm.Invoke("OnStateRefresh");
        }

        private List<ulong> _activatedStates = new List<ulong>();
        [Bind]
        void OnStateActivated(ulong stateId)
        {
            if (!_activatedStates.Contains(stateId))
            {
                // Caps the list at four ids: with four stored, the oldest is dropped before
                // adding, so 1,2,3,4 plus 5 leaves 2,3,4,5. A repeated id changes nothing and
                // fires no event.
                if (_activatedStates.Count > 3)
                {
                    _activatedStates.RemoveAt(0);
                }
                _activatedStates.Add(stateId);
                Model.Refresh("StateActivatedList");
                Settings.Fsm.Invoke("OnStateActivatedListChanged");
            }
        }
    }
}
