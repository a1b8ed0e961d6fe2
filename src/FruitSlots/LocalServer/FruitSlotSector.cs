/*
 * Plain data holder with three public integer fields: Index, Symbol and Multi.
 */
using ZalmeNo.Internal.Proto.QuadaNia;

namespace FruitSlots.LocalServer
{
    public class FruitSlotSector
    {
        public int Index;
        public int Symbol;
        public int Multi;
    }
}
