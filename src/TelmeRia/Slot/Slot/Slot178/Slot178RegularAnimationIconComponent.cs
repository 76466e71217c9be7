/*
 * Overlays Mighty Cash icons that stop on the regular engine's reels onto a separate icon layer
 * placed where the animation engine's icons holder sits. Each regular reel stop copies the
 * matching icons into that layer, puts their animation in the pot idle state for the current
 * denomination and plays a landing sound. Re-spins after the first are skipped. The layer is
 * cleared when a new request starts and when the transition into begin-respins finishes.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot178.Denomination;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot178
{
    
    /// <summary>
    /// Component for animation icons outside reels
    /// </summary>
    internal class Slot178RegularAnimationIconComponent : MultiEngineStickyIconComponent
    {
        private readonly IActivityReSpinDetector _reSpinDetector;
        protected readonly Slot178DenominationPanelComponent _denominationPanel;
        private readonly Slot178SoundComponent _soundComponent;
        private readonly int _animEngineIndex;

        private IReelsIconsObject _animStickyIconsScenes;
        private IRespinsStateMachine<SpinResponse> _stateMachine;
        private ReelEngine _regularReelEngine;
        private MultiEngineResponseHolder _responseHolder;

        public Slot178RegularAnimationIconComponent(
            IActivityReSpinDetector reSpinDetector,
            Slot178DenominationPanelComponent denominationPanel,
            Slot178SoundComponent soundComponent,
            int animEngineIndex,            
            params int[] staticEngineIndexes) : base(staticEngineIndexes)
        {
            _reSpinDetector = reSpinDetector;
            _denominationPanel = denominationPanel;
            _soundComponent = soundComponent;
            _animEngineIndex = animEngineIndex;
        }

        /// <summary>
        /// Also caches the state machine in _stateMachine, which Subscribe and Unsubscribe use;
        /// Subscribe dereferences it, so this must have run first.
        /// </summary>
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal() =>
           _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();

        public override void Initialize()
        {
            base.Initialize();

            var slotScene = MachineEnvironment.SlotScene;
            var newReelEngines = MultiEnviroment.MultiReelEngines.ReelEngines;

            // Reel stops of engine 0 drive the overlay; the handler is removed in Unsubscribe.
            _regularReelEngine = newReelEngines[0];
            _regularReelEngine.ReelStoped += OnRegularReelStopped;

            _responseHolder = MultiEnviroment.MultiResponseHolder;
           
            // The holder name is a format string filled with _animEngineIndex to find the
            // animation engine's icons holder in the scene.
            var iconPrefabName =
                MultiEnviroment.MultiSlotParams.Params[0].ResourceConvention.IconsHolderName;
            var iconsHolderComponent =
                slotScene.BfSearch<GameComponent>(string.Format(iconPrefabName, _animEngineIndex));

            // The new icon layer becomes a sibling of that holder with the same draw order and
            // position, so overlaid icons line up with its reels.
            _animStickyIconsScenes = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);

            iconsHolderComponent.GetParent().AddChild(_animStickyIconsScenes.GameComponent);
            _animStickyIconsScenes.GameComponent.DrawOrder = iconsHolderComponent.DrawOrder;
            _animStickyIconsScenes.GameComponent.GetTransformModel().Position = iconsHolderComponent.GetTransformModel().Position;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.MakeRequest.Entering += OnMakeRequest;
            _stateMachine.MakeRequestToStopBeginRespins.Finished += OnMakeRequestToStopBeginRespinsFinished;
        }

        public override void Unsubscribe()
        {
            // The null checks let Unsubscribe run before Subscribe or Initialize have set these
            // fields.
            if (_stateMachine != null)
            {
                _stateMachine.MakeRequest.Entering -= OnMakeRequest;
                _stateMachine.MakeRequestToStopBeginRespins.Finished -= OnMakeRequestToStopBeginRespinsFinished;
            }

            if (_regularReelEngine != null)
            {
                _regularReelEngine.ReelStoped -= OnRegularReelStopped;
            }
            base.Unsubscribe();
        }

        private void OnRegularReelStopped(int reelIndex)
        {
                // Engine index 0 selects the first sub view when landed symbols are read.
                StickIconsAnimations(_regularReelEngine, 0, _animStickyIconsScenes, 
                    reelIndex, Slot178Constants.MightyCashIds);
        }

        
        protected void StickIconsAnimations(ReelEngine engine, int engineIndex,
            IReelsIconsObject iconScene, int reelIndex, IList<int> icons)
        {
            // During re-spins only the first re-spin adds overlay icons; later ones return at
            // once.
            if (_reSpinDetector.IsActive(null, CurrentResponse,PreviousResponse) && !_reSpinDetector.IsFirstReSpin(CurrentResponse,PreviousResponse))
            {
                return;
            }

            // LastDenomination 0, 1 or 2 gives pot_6_idle, pot_5_idle or pot_4_idle, the pot
            // states listed in Slot178SymbolIconModel.
            var denomination = 6 - _denominationPanel.LastDenomination;
            var pot = $"pot_{denomination}_idle";
            var symbols = _responseHolder.SubViewReels[engineIndex][reelIndex];
            var anyIcon = false;
            // Each row of the stopped reel is checked, and every Mighty Cash id found adds one
            // drawable icon at that reel and row.
            for (var line = 0; line < symbols.Count; line++)            
            {
                var icon = symbols[line];
                if (icons.Contains(icon))
                {
                    anyIcon = true;
                    var iconTemp = engine.IconModel.Icon(icon, true);
                    iconScene.DrawableIcons.Add(new IconsInfo
                    {
                        Icon = iconTemp,
                        Id = 42,
                        Position = PositionInReels(engine, reelIndex, line)
                    });
                    // The event is posted only when the icon's first child is not already in the
                    // pot state, so an icon already idling there is not sent it again.
                    var animation = iconTemp.GetChildren()[0];
                    
                    if (!TelmeRia.Shared.Utils.IsInState(animation, pot))
                    {
                        animation.PostStateMachineEvent(pot);
                    }
                }
            }

            // The landing sound plays once per reel stop, however many icons landed.
            if (anyIcon)
            {
                _soundComponent.PlaySound(Slot178SoundType.MightyCashLanding);
            }
        }

        private void OnMakeRequest()
        {
            UnStickIconsFrames();
        }
        
        private void OnMakeRequestToStopBeginRespinsFinished()
        {
            UnStickIconsFrames();
        }

        private Vector2D PositionInReels(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        /// <summary>
        /// Cleans added icons frames
        /// </summary>
        public virtual void UnStickIconsFrames()
        {
            // Removes every overlaid icon at once, from all reels.
            _animStickyIconsScenes.DrawableIcons.Clear();
        }
    }
}
