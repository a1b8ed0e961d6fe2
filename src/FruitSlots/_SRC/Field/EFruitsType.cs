namespace FruitSlots._SRC.Field
{
    /// <summary>The wheel's symbols: eight fruits, and the two lucky sectors that award extra fruit sectors.</summary>
    public enum EFruitsType
    {
        Cherry = 0,
        Lemon = 1,
        Orange = 2,
        Plum = 3,
        Apple = 4,
        Pear = 5,
        Grapes = 6,
        Watermelon = 7,
        LuckyBlue = 8,
        LuckyPurple = 9
    }

    /// <summary>The reels' configuration asset; Reels declares it and lays its sectors out itself.</summary>
    [System.Serializable]
    public class ReelsConfig
    {
    }
}
