/*
 * Keeps one slot's info panel showing the next progress goal (respin, freespin or bonus), based on
 * server progress values in spin responses. Initialize builds the controller for
 * "info_panel_{slotId}" and sets a static state from the start-game response. Each Run animates
 * the highest goal that reached 20 on this spin. Wild icons on a request, bonus start and a
 * freespin start with the matching mode also switch the panel. Subclasses only choose the slot id,
 * progressive ids, wild icon id and mode id.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    ///<summary>
    /// Вывод инфы о том или ином бонусе
    /// Компонент может быть для левого или для правого слотов но т.к. машинка жирная будем держать внутри способ отличия этих 2
    /// </summary>
    abstract class Slot214InfoPanelComponentBase : ListenerSlotComponent, IRunnerComponent,
        IListener<Slot153Events.BonusStart>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.Start>
    {
        #region Fields

        /// <summary>
        /// A goal counts as complete only when its value equals 20 exactly.
        /// </summary>
        private const int ServerProgressiveSize = 20;
        /// <summary>
        /// These are indexes into _progressiveIds, not server ids. The bonus index 2 reads the
        /// third entry, so the list needs at least three entries.
        /// </summary>
        private const int RespinProgressiveId = 0;
        private const int FreespinProgressiveId = 1;
        private const int BonusProgressiveId = 2;

        private Slot214InfoPanelController _infoPanelController;
        private readonly int _slotId;
        
        #endregion

        private readonly int _modeId;
        private readonly int _wildIconId;
        private readonly IList<int> _progressiveIds;
        
        #region Constructors
        /// <param name="slotId">Уникальный ID мульти-слота</param>
        public Slot214InfoPanelComponentBase(int slotId, IList<int> progressiveIds, int wildIconId, int modeId)
        {
            _slotId = slotId;
            _modeId = modeId;
            _progressiveIds = progressiveIds;
            _wildIconId = wildIconId;
        }
        #endregion

        #region Base overrides
        public override void Subscribe()
        {
            base.Subscribe();
            // CheckRespins receives the (current, previous) responses each time MakeRequest is
            // entered with parameters. Unsubscribe removes it again.
            GameStateMachine.MakeRequest.ParamedEntered += CheckRespins;
        }

        public override void Unsubscribe()
        {
            // GameStateMachine may be null at this point, so detaching is skipped instead of
            // throwing.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= CheckRespins;
            }
            
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            // The controller must exist before SetInitialState and before any handler runs. Slot 1
            // uses "info_panel_1".
            _infoPanelController = new Slot214InfoPanelController(MachineEnvironment.SlotScene,
                string.Format("info_panel_{0}", _slotId));
            SetInitialState(StartGameResponse);
        }
        #endregion

        #region IRunnerComponent
        public void Run(Awaiter<bool> awaiter)
        {
            ShowWinAnimations(CurrentResponse, PreviousResponse);
        }
        #endregion

        #region Methods

        private void SetInitialState(SpinResponse response)
        {
            // The latest goal is checked first. Completed bonus shows animated bonus info.
            // Completed freespin shows the next goal, bonus. Completed respin shows freespin.
            // Nothing completed shows respin.
            if (IsCompeted(response, BonusProgressiveId))
            {
                _infoPanelController.ShowBonusInfo(true);
            }
            else if (IsCompeted(response, FreespinProgressiveId))
            {
                _infoPanelController.ShowBonusInfo();
            }
            else if (IsCompeted(response, RespinProgressiveId))
            {
                _infoPanelController.ShowFreespinInfo();
            }
            else
            {
                _infoPanelController.ShowRespinInfo();
            }
        }
        
        private void CheckRespins(SpinResponse current, SpinResponse previous)
        {
            // Any icon with this slot's wild id in the current response switches to freespin info.
            // A null or empty result leaves the panel as it is.
            if (!current.FindIcons(_wildIconId).IsNullOrEmpty())
            {
                _infoPanelController.ShowFreespinInfo();
            }
        }

        private void ShowWinAnimations(SpinResponse current, SpinResponse previous = null)
        {
            // Only the highest goal completed on this spin animates. If none completed, the panel
            // is not touched.
            if (IsCompetedOnSpin(current, previous, BonusProgressiveId))
            {
                _infoPanelController.ShowBonusInfo(true);
            }
            else if (IsCompetedOnSpin(current, previous, FreespinProgressiveId))
            {
                _infoPanelController.ShowFreespinInfo(true);
            }
            else if (IsCompetedOnSpin(current, previous, RespinProgressiveId))
            {
                _infoPanelController.ShowRespinInfo(true);
            }
        }

        private bool IsCompetedOnSpin(SpinResponse current, SpinResponse previous, int id)
        {
            // Previous 19 and current 20 gives true. Previous 20 and current 20 gives false, as
            // does a null previous, so a goal animates once only.
            return previous != null &&
                   previous.GetProgressValue(_progressiveIds[id]) < ServerProgressiveSize &&
                   IsCompeted(current, id);
        }

        private bool IsCompeted(SpinResponse response, int id)
        {
            return response.GetProgressValue(_progressiveIds[id]) == ServerProgressiveSize;
        }
        #endregion

        #region Listeners
        public void Handle(Slot153Events.BonusStart message)
        {
            _infoPanelController.ShowRespinInfo();
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Start message)
        {
            // Freespin starts for other mode ids are ignored by this slot's panel.
            if (message.FreeSpinModeId == _modeId)
            {
                _infoPanelController.ShowBonusInfo();
            }
        }
        #endregion
    }
}
