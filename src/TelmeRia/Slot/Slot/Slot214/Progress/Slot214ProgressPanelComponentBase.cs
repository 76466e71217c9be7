/*
 * Dispatches one slot's progress between its panels. Initialize builds one panel and view per
 * progressive id, seeded from the start-game response. Each Run collects filtered progressive
 * icons and marks which dynamic-icon positions match them. It then feeds these positions to every
 * panel in order, awaiting each. Server values are scaled by 5 onto a 0–100 bar. Bonus start
 * resets all panels to zero.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot153;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    /// <summary>
    /// Контроллирует отображение прогресса, диспетчер между 2 панелями прогресса
    /// </summary>
    abstract class Slot214ProgressPanelComponentBase : ListenerSlotComponent, IRunnerComponent, IListener<Slot153Events.BonusStart>
    {
        #region Fields

        /// <summary>
        /// GetState maps a server value of 20 to 20 × 5 = 100, a full bar. A value of 7 gives 35.
        /// </summary>
        private const int MajorProgressiveSize = 100;
        private const int ProgressiveCoefficient = 5;

        #endregion

        private readonly int _slotId;
        private readonly IIconFilter _filter;
        private readonly IList<int> _progressiveIds;
        private readonly Slot214Config _slotConfig;
        
        private readonly List<Slot214ProgressPanel> _panels = new List<Slot214ProgressPanel>();
        #region Constructors
        /// <param name="slotId">Уникальный ID мульти-слота</param>
        public Slot214ProgressPanelComponentBase(int slotId, IList<int> progressiveIds, IIconFilter filter, Slot214Config slotConfig)
        {
            _slotId = slotId;
            _filter = filter;
            _progressiveIds = progressiveIds;
            _slotConfig = slotConfig;
        }
        #endregion
        
        public override void Initialize()
        {
            base.Initialize ();

            var forSlotId = 0;
            foreach (var progresiiveId in _progressiveIds)
            {
                // forSlotId gives the views progress ids 0, 1, … in list order. Panel index
                // therefore matches the position in _progressiveIds, which Run relies on.
                var view = new Slot214ProgressPanelView(MachineEnvironment.EventAggregator, _slotConfig, _slotId, forSlotId++);
                var panel = new Slot214ProgressPanel(view, Slot214Constants.ProgressiveIconIds);
                panel.Initialize(GetState(StartGameResponse, progresiiveId), MachineEnvironment);
                _panels.Add(panel);
            }
        }
        
        public async void Run (Awaiter<bool> awaiter)
        {
            // AddRef before the first await holds the awaiter until every panel has finished and
            // Release runs.
            awaiter.AddRef ();
            var icons = CurrentResponse.FindIcons(Slot214Constants.ProgressiveIconIds.ToArray()).Where(x => _filter.Check(x)).ToList();
            var cross = CurrentResponse.GetDynamicIcons().Select(x => GetCrossIcon(icons, x.position, 10)).Where(x => _filter.Check(x)).ToList();
            var progressId = 0;
            foreach (var progresiiveId in _progressiveIds)
            {
                await _panels[progressId++].Run(cross, GetState(CurrentResponse, progresiiveId));
            }
            awaiter.Release();
        }
        
        private IconIndex GetCrossIcon(IList<IconIndex> collides, int position, int reelCount)
        {
            var x = position % reelCount;
            var y = position / reelCount;
            // A matched icon is removed from the shared list, so it can match at most one dynamic
            // position.
            var result = collides.FirstOrDefault(item => item.Line == y && item.Reel == x);

            if (result != null)
            {
                collides.Remove(result);
                return new IconIndex(x, y, 0, true);
            }

            return new IconIndex(x, y, 0, false);
        }

        /// <summary>
        /// Получить состояние прогресса
        /// </summary>
        private ProgressiveState GetState (SpinResponse response, int id)
        {
            // A fresh state is built on every call, with a fixed size of 100 and the scaled server
            // value.
            return new ProgressiveState
            {
                progressiveSize = MajorProgressiveSize, // Бонус перебит не будет, берем 100
                currentProgress = response.GetProgressValue(id) * ProgressiveCoefficient
            };
        }
        
        public void Handle(Slot153Events.BonusStart message)
        {
            // Resetting sets both Previous and Current to 0 and clears each view.
            foreach (var progressPanel in _panels)
            {
                progressPanel.ResetProgress();
            }
        }
    }
}
