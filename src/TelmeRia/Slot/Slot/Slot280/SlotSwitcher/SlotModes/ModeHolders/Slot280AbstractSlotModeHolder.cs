/*
 * Keeps the current game mode for one phase and maps it to and from the integer mode IDs the
 * server uses. Subclasses supply the default mode and the mapping, and only modes in that mapping
 * can be stored.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders
{
    internal abstract class Slot280AbstractSlotModeHolder : ISlot280SlotModeHolder
    {
        private Slot280GameMode _currentMode;

        protected abstract Slot280GameMode DefaultMode { get; }

        public Slot280GameMode CurrentMode
        {
            get => _currentMode;
            set
            {
                // Values outside the mapping are dropped silently, with no exception, so the
                // previous mode stays in place.
                if (IsModeValid(value))
                    _currentMode = value;
            }
        }

        /// <summary>
        /// When two keys map to the current mode, the first match in enumeration order is returned.
        /// </summary>
        public int CurrentServerMode => _serverModeMapping.First(x => x.Value == CurrentMode).Key;

        protected readonly IReadOnlyDictionary<int, Slot280GameMode> _serverModeMapping;

        /// <summary>
        /// DefaultMode and GetServerModeMapping are called before any subclass constructor body
        /// runs, so overrides must not use fields set there.
        /// </summary>
        public Slot280AbstractSlotModeHolder()
        {
            _currentMode = DefaultMode;
            _serverModeMapping = GetServerModeMapping();
        }

        private bool IsModeValid(Slot280GameMode mode) => _serverModeMapping.Any(x => x.Value == mode);
        protected abstract IReadOnlyDictionary<int, Slot280GameMode> GetServerModeMapping();
        public abstract Slot280GameMode GetModeFromServerResponse(TelmeRia.Core.ReelNetAPI.SpinResponse response);
    }
}
