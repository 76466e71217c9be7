/*
 * A scatter selector popup with an extra feature blast sequence. When the popup opens, it plays
 * the boostOpen intro with the buttons disabled, then shows the boost_num nodes. When a game is
 * chosen, it marks the chosen boost node as won, dims the rest and hides the free spins labels. It
 * then waits ShowItemDuration and hands over to the base final animation. Without an active
 * feature blast, only the dimming and the wait happen, and cancelling the token stops either
 * sequence.
 */
using System;
using System.Linq;
using System.Threading;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using TelmeRia.Slot.Slot.Slot151.Config;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot151.FreeSpins
{
    internal class Slot151ScatterPopup : ScatterGameSelectorPopup
    {
        /// <summary>
        /// Scene ids looked up in InitializeComponents; the pattern is the one passed to
        /// FindAllByPattern.
        /// </summary>
        private const string FeatureBlastIntroObjectId = "boostOpen";
        private const string FeatureBlastNumPattern = "boost_num{0}";

        private const string FreeSpinsLabel = "fs_num";

        private CancellationToken _cancellationToken;
        private Slot151Config _slotConfig;
        /// <summary>
        /// All three fields are set only by Configure, which must run before the popup opens, since
        /// both animations read them.
        /// </summary>
        private bool _isFeatureBlastActive;

        private ControlNode _featureBlastIntroObject;
        private ControlNode[] _buttonsFeatureBlastIcons;

        public Slot151ScatterPopup(ContainerNode node)
            : base(node)
        {
        }

        public void Configure(Slot151Config slotConfig, bool isFeatureBlastActive, CancellationToken cancellationToken)
        {
            _slotConfig = slotConfig;
            _isFeatureBlastActive = isFeatureBlastActive;
            _cancellationToken = cancellationToken;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _featureBlastIntroObject = _sceneObject.FindById<ControlNode>(FeatureBlastIntroObjectId);
            // Indexes in this array are compared with SelectedButtonId, so the nodes must come
            // back in the same order as Buttons.
            _buttonsFeatureBlastIcons = _sceneObject.FindAllByPattern<ControlNode>(FeatureBlastNumPattern).ToArray();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Subscribed during initialization; the handler reads _isFeatureBlastActive when the
            // popup opens, not at this point.
            OnOpened += ShowFeatureBlastAnimationAsync;
        }

        /// <summary>
        /// async void because it runs as an event handler; a cancelled token is swallowed here,
        /// as in ShowFinalAnimation.
        /// </summary>
        private async void ShowFeatureBlastAnimationAsync()
        {
            if (_isFeatureBlastActive)
            {
                // The buttons are locked so no game can be picked while the intro plays.
                foreach (var buttonsFeatureBlastIcon in Buttons)
                {
                    buttonsFeatureBlastIcon.Disabled = true;
                }
                
                try
                {
                    await _featureBlastIntroObject.PostStateMachineEventAsync("show", _cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // On cancellation, the boost nodes are not shown and the buttons remain
                    // disabled.
                    return;
                }

                foreach (var button in _buttonsFeatureBlastIcons)
                {
                    // These events are posted without waiting, so the buttons are re-enabled while
                    // these animations may still be running.
                    button.PostStateMachineEvent("show");
                }
                
                foreach (var buttonsFeatureBlastIcon in Buttons)
                {
                    buttonsFeatureBlastIcon.Disabled = false;
                }
            }
        }

        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            if (_isFeatureBlastActive)
            {
                for (var i = 0; i < _buttonsFeatureBlastIcons.Length; i++)
                {
                    _buttonsFeatureBlastIcons[i].PostStateMachineEvent(i == SelectedButtonId ? "win" : "dim");
                }
            }

            for (var i = 0; i < Buttons.Length; i++)
            {
                var button = Buttons[i];

                if (_isFeatureBlastActive)
                {
                    // The fs_num label inside every button, chosen or not, is hidden when feature
                    // blast is active.
                    button.FindById<ControlNode>(FreeSpinsLabel).PostStateMachineEvent("hide");
                }

                if (i != SelectedButtonId)
                {
                    button.PostStateMachineEvent("dim");
                }
            }

            try
            {
                // If the token is cancelled during the wait, base.ShowFinalAnimation is skipped
                // and the exception is swallowed.
                await GameTimer.Wait(_slotConfig.ShowItemDuration, null, _cancellationToken);
                base.ShowFinalAnimation(gameSelected);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
