/*
 * Round phases and player statuses; Unknown is zero and is the default each read falls back to.
 */
namespace FruitSlots._SRC.Data
{
    public enum EFruitGameStatus
    {
        Unknown,
        Bet,
        Play,
        Win
    }

    public enum EFruitPlayerStatus
    {
        Unknown,
        Ready,
        Wait,
        Play,
        Win,
        Lose
    }
}
