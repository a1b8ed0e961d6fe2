/*
 * Four states of a player's FSM around a round. Init polls until the game reports a status, then
 * goes to Ready. Play follows the bet until the game shows the win, then goes to WinState or Lose.
 * Lose waits for the next betting phase. Error shows a message for two seconds and then goes back.
 * Play and Lose set the player status when they enter.
 */
using FruitSlots._SRC.Data;
using ZalmeNo.FSM;
using ZalmeNo.Model;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    /// <summary>Waits for the game to be ready.</summary>
    [State("Init")]
    public class SPInitFruit : AStatePlayerBaseFruit
    {
        public SPInitFruit(int playerIndex) : base(playerIndex) { }

        [Loop(0.1f)]
        private void WaitGame()
        {
            // Polled every 0.1 s; any status other than Unknown counts as ready.
            if (GameStatus != EFruitGameStatus.Unknown)
                Parent.Change("Ready", false);
        }
    }

    /// <summary>The player's bet plays; when the game shows the win, the bet won or lost.</summary>
    [State("Play")]
    public class SPPlayFruit : AStatePlayerBaseFruit
    {
        public SPPlayFruit(int playerIndex) : base(playerIndex) { }

        [Enter]
        private void EnterThis()
        {
            PlayerStatus = EFruitPlayerStatus.Play;
            Model.Set(Field("ShowWaitPlate"), false);
        }

        [Bind]
        public void OnGameStatusChanged(EFruitGameStatus status)
        {
            // With no bet, MyBet is null, the comparison is false, and the place goes to Lose.
            if (status == EFruitGameStatus.Win)
                Parent.Change(MyBet?.TotalWin > 0 ? "WinState" : "Lose", false);
        }
    }

    [State("Lose")]
    public class SPLoseFruit : AStatePlayerBaseFruit
    {
        public SPLoseFruit(int playerIndex) : base(playerIndex) { }

        [Enter]
        private void EnterThis()
        {
            PlayerStatus = EFruitPlayerStatus.Lose;
        }

        [Bind]
        public void OnGameStatusChanged(EFruitGameStatus status)
        {
            // Waits for the Bet phase instead of leaving at once.
            if (status == EFruitGameStatus.Bet)
                Parent.Change("Ready", false);
        }
    }

    /// <summary>Shows the Error field, then goes back to the state the error names (Ready by default).</summary>
    [State("Error")]
    public class SPErrorFruit : AStatePlayerBaseFruit
    {
        public SPErrorFruit(int playerIndex) : base(playerIndex) { }

        [Enter]
        private void EnterThis()
        {
            Model.Set(Field("ShowError"), true);
        }

        [One(2f)]
        private void Back()
        {
            // Read before it is cleared, so the stored target serves this error only.
            var back = Model.Get(Field("ErrorState"), "Ready");
            Model.Set(Field("ErrorState"), null);
            Parent.Change(back, false);
        }

        [Exit]
        private void ExitThis()
        {
            Model.Set(Field("ShowError"), false);
        }
    }
}
