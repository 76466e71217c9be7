/*
 * Dims a configured set of icons while some but not all cells are sticky, and restores them once
 * respins run out. Initialize collects the first child node of each icon from the icon model. It
 * then checks the start-game response, so a restored session comes back dimmed. Run toggles the
 * state on each spin, using _isIconsDimmed so the same state machine event is not posted twice in
 * a row.
 */
using System.Linq;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190DimmedIconsComponent : SlotComponent, IRunnerComponent
    {
        private readonly IList<int> _iconIds;
        private readonly IList<GameComponent> _iconObjects = new List<GameComponent>();

        private bool _isIconsDimmed;
        private IIconModel _iconModel;

        /// <summary>
        /// Number of cells on the main reels: for example, 5 reels by 3 lines gives 15.
        /// </summary>
        private int TotalCellsCount
        {
            get { return MachineEnvironment.ReelEngine.ReelConfig.LineCount*MachineEnvironment.ReelEngine.ReelConfig.ReelCount; }
        }

        protected virtual bool IsNeedReturn
        {
            get { return CurrentResponse.ReSpinCount == 0; }
        }

        public Slot190DimmedIconsComponent(IList<int> iconIds)
        {
            _iconIds = iconIds;
        }

        public override void Initialize()
        {
            base.Initialize();
            _iconModel = MachineEnvironment.ReelEngine.IconModel;
            foreach (var iconId in _iconIds)
            {
                // Only the first child node of each icon receives the dimmed and default state
                // events.
                _iconObjects.Add(_iconModel.Icon(iconId).GetChildren().First());
            }

            if (IsNeedDim(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse))
            {
                DimIcons(true);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // At most one transition per call. Icons are dimmed when a partial sticky board
            // appears and they are not yet dimmed. Otherwise they are restored when respins reach
            // zero while dimmed.
            if (IsNeedDim(CurrentResponse) && !_isIconsDimmed)
            {
                DimIcons(true);
            }
            else if (IsNeedReturn && _isIconsDimmed)
            {
                DimIcons(false);
            }
        }

        protected virtual bool IsNeedDim(SpinResponse response)
        {
            // Dims only for a partial board: with 15 cells, 1 to 14 sticky indexes dim, while 0 or
            // all 15 do not.
            return response.StickyIndexes.Any() && response.StickyIndexes.Count < TotalCellsCount;
        }

        private void DimIcons(bool value)
        {
            _isIconsDimmed = value;
            foreach (var icon in _iconObjects)
            {
                icon.PostStateMachineEvent(value ? "dimmed" : "default");
            }
        }
    }
}
