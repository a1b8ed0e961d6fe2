// Stand-in for the maker's framework (SolreTec): the game's base states, the game client and the player station.
using System;
using System.Collections.Generic;
using System.Threading;
using Google.Protobuf;
using SolreTec.Common.Device;
using UniRx;
using UnityEngine;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Model;
using ZalmeNo.Settings;
using static SolreTec.CommonUtils;

namespace SolreTec.Common.SingleGames
{
    public abstract class AMainState : AState
    {
        /// <summary>Tells every player station (and whoever else listens) through the EventManager.</summary>
        public void InvokeAllPlayers(string name, object arg) => Model.EventManager.Invoke(name, arg);
    }

    /// <summary>The game's Init: requests the game info, again after an error, and goes to Ready once it is applied and the game is ready.</summary>
    public abstract class SInit : AMainState
    {
        public bool InfoRequested { get; set; }
        public bool InfoApplied { get; set; }

        public abstract void RequestGameInfo();

        public virtual bool CheckGameReady() => true;

        [Loop(0.1f)]
        void CheckInit()
        {
            if (!InfoRequested)
            {
                InfoRequested = true;
                RequestGameInfo();
            }
            if (InfoApplied && CheckGameReady()) Parent.Change("Ready");
        }
    }
}

namespace SolreTec.Common.Internal.Client
{
    public class GameTcpException<T> : Exception
    {
        public GameTcpException(T status) : base($"Game server status {status}")
        {
            Status = status;
        }

        public T Status { get; }
    }

    public class DisconnectException : Exception
    {
        public DisconnectException() : base("Not connected to the game server")
        {
        }
    }

    public class GameClient
    {
        private bool _connected = true;

        public static GameClient Instance { get; } = new GameClient();

        /// <summary>The game server the start gives: it answers a request from a place (session).</summary>
        public Func<IMessage, int, PClientResponse> Server { get; set; }

        /// <summary>Connected while a server is given; setting it false raises "OnDisconnect".</summary>
        public bool Connected
        {
            get => _connected && Server != null;
            set
            {
                _connected = value;
                if (!value) Settings.Model?.EventManager.Invoke("OnDisconnect");
            }
        }

        /// <summary>Sends the request when subscribed; the response is raised as "OnGameResponse" before the caller
        /// sees it; a status that is not OK fails with GameTcpException.</summary>
        public IObservable<PClientResponse> Request(IMessage req, CancellationToken? ct = null, int sessionId = 0) => Observable.Create<PClientResponse>(observer =>
        {
            if (!Connected)
            {
                observer.OnError(new DisconnectException());
                return Disposable.Create(() => { });
            }
            var response = Server(req, sessionId);
            Settings.Model.EventManager.Invoke("OnGameResponse", response);
            if (response.FruitSlots != null && response.FruitSlots.Status != PFruitSlotsStatus.PFruitSlotStatusOk)
                observer.OnError(new GameTcpException<PFruitSlotsStatus>(response.FruitSlots.Status));
            else if (response.Double != null && response.Double.Status != PDoubleGameStatus.PDoubleGamesStatusOk)
                observer.OnError(new GameTcpException<PDoubleGameStatus>(response.Double.Status));
            else
            {
                observer.OnNext(response);
                observer.OnCompleted();
            }
            return Disposable.Create(() => { });
        });

        /// <summary>Delivers a server push as "OnGameEvent" on the main thread.</summary>
        public void Push(PGameEvent gameEvent) => EngineHost.Post(() => Settings.Model.EventManager.Invoke("OnGameEvent", gameEvent));
    }
}

namespace SolreTec.SingleGameCommon.Players
{
    /// <summary>A player station: creates and runs its FSM, forwards its device events and keeps its balance.</summary>
    public abstract class PlayerMain : MonoBehaviourExtBind
    {
        [SerializeField] private int _index;

        public int Index => _index;
        public FSM Fsm { get; private set; }

        protected abstract FSM CreatePlayerFsm(int playerIndex);

        /// <summary>A player's field key (see CommonUtils.Field), as the station's scripts name it.</summary>
        protected static string Field(int index, string name) => CommonUtils.Field(index, name);

        [OnAwake]
        void CreateFsm()
        {
            Fsm = CreatePlayerFsm(Index);
            var fsms = Model.Get(ModelKeys.PlayerFsms, new List<FSM>());
            fsms.Add(Fsm);
            Model.Set(ModelKeys.PlayerFsms, fsms);
        }

        [OnStart]
        void StartPlayer()
        {
            SetIndexToComponents();
            Bind();
        }

        [OnUpdate]
        void UpdateFsm() => Fsm.Update(Time.deltaTime);

        [OnDestroy]
        void DestroyPlayer() => Unbind();

        protected virtual void SetIndexToComponents()
        {
            foreach (var binder in GetComponentsInChildren<Common.Tools.Indexing.AIndexedBinder>(true)) binder.Index = Index;
        }

        protected virtual void Bind() => Model.EventManager.AddAction<PGameEvent>("OnGameEvent", OnBalance);
        protected virtual void Unbind() => Model.EventManager.RemoveAction<PGameEvent>("OnGameEvent", OnBalance);

        /// <summary>Keeps this place's real balance and raises "WinOffset" with its change.</summary>
        void OnBalance(PGameEvent gameEvent)
        {
            if (gameEvent.Balance == null || gameEvent.Balance.Place != Index) return;
            var offset = gameEvent.Balance.Amount - Model.GetLong(Field(Index, "BalanceReal"));
            Model.Set(Field(Index, "BalanceReal"), gameEvent.Balance.Amount);
            if (offset != 0) Model.EventManager.Invoke(Event(Index, "WinOffset"), offset);
        }

        [Bind]
        void OnDeviceEvent(int place, ECustomInputCode key, bool pressed)
        {
            if (place == Index) Fsm.Invoke("OnDeviceEvent", key, pressed);
        }

        [Bind]
        void OnDisconnect() => Fsm.Invoke("OnDisconnect");
    }
}
