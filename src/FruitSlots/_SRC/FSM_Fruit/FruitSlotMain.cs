using System.Collections.Generic;
using SolreTec;
using SolreTec.Common.GameComponents;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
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
        private List<ulong> _activatedStates = new List<ulong>();
        [Bind]
        void OnStateActivated(ulong stateId)
        {
            if (!_activatedStates.Contains(stateId))
            {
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
