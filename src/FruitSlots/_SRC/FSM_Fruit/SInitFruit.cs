/*
 * Init state of the round FSM. RequestGameInfo asks the server for fruit-slot info and, on the
 * main thread, records whether the current round should start and treats the previous round as
 * already shown. It then stores the bet cost and sets InfoApplied; any error clears InfoRequested
 * and is logged. The game counts as ready once a State is in the model and OnLoadComplete has
 * fired. Leaving the state starts the looping background sound.
 */
using SolreTec.Common.Internal.Client;
using SolreTec.Common.SingleGames;
using SolreTec.Common.SingleGames.Utils;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.FSM;
using ZalmeNo.Internal.Proto.QuadaNia;
using ZalmeNo.Loader;
using ZalmeNo.Model;
using UniRx;

namespace FruitSlots._SRC.FSM_Fruit
{
    [State("Init", false)]
    public class SInitFruit : SInit
    {
        private bool _loadComplete;
        
        [Bind]
        protected void OnLoadComplete()
        {
            _loadComplete = true;
        }

        [Exit]
        protected void EnableBgSound()
        {
            Model.EventManager.Invoke("OnSoundManagerLoop", "bg");
        }

        public override void RequestGameInfo()
        {
            GameClient.Instance.Request(new PFruitSlotGameRequest
                {
                    Info =  new PFruitSlotInfo(),
                })
                .ObserveOnMainThread()
                .Select(
                    res =>
                    {
                        if (res.FruitSlots.Info == null)
                        {
                            // Throwing inside Select sends the stream to the error callback below
                            // instead of the success one.
                            throw new System.NullReferenceException("Info is NULL");
                        }

                        Model.Set("LastStateActivated", res.FruitSlots.States.CurrentState.ShouldStart);
                        // With the previous round marked as shown, SReadyFruit moves to Play only
                        // when a newer PrevState arrives.
                        Model.Set("LastShowStateId", res.FruitSlots.States.PrevState.Id);

                        return res;
                    }).Subscribe(
                    res =>
                    {
                        Model.Set("BetCost", (int)res.FruitSlots.Info.Bet);
                        InfoApplied = true;
                    },
                    error =>
                    {
                        InfoRequested = false;
                        Log.Error(error);
                    }
                );
        }
        public override bool CheckGameReady()
        {
            return Model.Get("State") is not null && _loadComplete;
        }
    }
}
