using SolreTec.Common.Device;
using UnityEngine;
using ZalmeNo.Model;

namespace FruitSlots._SRC.FSM_PlayerFruit
{
    /// <summary>A player state that takes the joystick: left/right move the selection, inputs are paced.</summary>
    public abstract class ASPBaseFruitInput : AStatePlayerBaseFruit
    {
        private const float InputPause = 0.2f;
        private float _inputTime = float.NegativeInfinity;

        protected ASPBaseFruitInput(int playerIndex) : base(playerIndex) { }

        public int CurrentSector => SelectSector;

        protected float TimeSinceInput => Time.time - _inputTime;

        public bool CheckAvailableInput() => TimeSinceInput >= InputPause;

        public void SetInputTime()
        {
            _inputTime = Time.time;
        }

        /// <summary>Moves the selection to the previous or next selectable sector; true when it moved.</summary>
        public bool CheckScroll(ECustomInputCode key, bool value)
        {
            var sectors = SelectableSectors;
            var step = key == ECustomInputCode.VerticalRMove ? 1 : key == ECustomInputCode.VerticalLMove ? -1 : 0;
            if (value || step == 0 || sectors.Count == 0)
                return false;
            var index = sectors.IndexOf(SelectSector);
            SelectSector = sectors[index < 0 ? 0 : (index + step + sectors.Count) % sectors.Count];
            SetInputTime();
            return true;
        }

        /// <summary>Selects the sector when it is active.</summary>
        public void SetActiveToSelected(int sector)
        {
            if (ActiveSectors.Contains(sector))
                SelectSector = sector;
        }

        public void SelectBySector(int sector)
        {
            SelectSector = sector;
        }

        [Bind]
        public void OnWinOffset(long offset)
        {
            AfterOnWinOffset(offset);
        }

        /// <summary>After a balance change the enabled sectors may change: the input pauses.</summary>
        protected virtual void AfterOnWinOffset(long offset)
        {
            SetInputTime();
        }
    }
}
