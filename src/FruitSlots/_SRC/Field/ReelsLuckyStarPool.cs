/*
 * Pool from which Reels takes a lucky star for each further winning sector.
 */
using FruitSlots._SRC.Field;

namespace FruitSlots._SRC.Field
{
    public class ReelsLuckyStarPool : ObjectPool<ReelsLuckyStar>
    {
        
    }
}
