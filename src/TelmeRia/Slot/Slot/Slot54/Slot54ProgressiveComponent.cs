/*
 * Specializes the progressive meter for this slot. It installs Slot54ProgressiveGameComponent as
 * the progressive game, resets the meter from the current SpinResult when a bonus finishes, and
 * keeps the promotion object placed over its target as the bar changes. Load has to run before the
 * game component exists or its end can be observed.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelSceneObjects;
using TelmeRia.Shared;
using Slots.Common;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using API = Slots.Common.API;

namespace TelmeRia.Slot.Slot.Slot54
{
    public class Slot54ProgressiveComponent : ProgressiveComponent, IListener<SlotEvents.BonusFinished>
    {
        private readonly SlotUiControlFactory _controlFactory;

        public Slot54ProgressiveComponent(SlotUiControlFactory controlFactory, IProgressiveNameConvention nameConvention, string flyingObjSceneName, int specialIconId, int prizesQuantity)
            : base(nameConvention, flyingObjSceneName, specialIconId, prizesQuantity)
        {
            _controlFactory = controlFactory;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            // This is assigned after base.Load, so this instance, wired with the context's scatter
            // request callback and event aggregator, is the one whose end reaches OnGameEnded.
            _progressiveGameComponent = new Slot54ProgressiveGameComponent(_controlFactory, _resourceFactory, _gameScene, context.DoScatterRequestAsync, context.EventAggregator);
            _progressiveGameComponent.OnGameEnded += OnGameEnded;
        }

        public void Handle(SlotEvents.BonusFinished message)
        {
            _isEnabled = true;
            _progressHolder.Initialize();
            ParseProgressState(SpinResult.ToSpinResponse());
        }

        protected override void UpdateProgress(float progress)
        {
            if(_progressBar != null)
            {
                // Only the bar's X scale follows progress. For example, a progress of 0.5 sets X
                // to 0.5 while Y is kept.
                _progressBar.GetTransformModel().Scale = new Vector2D(progress, _progressBar.GetTransformModel().Scale.Y);

                GameComponent promotionParent = _promotionObj?.GetParent();
                if(_targetPos != null)
                {
                    // Both nodes are updated with zero elapsed time so their transforms are
                    // current. Then the target's world position is mapped into the promotion
                    // parent's local space, which puts the promotion object over the target.
                    promotionParent.Update(GameTime.Zero);
                    _targetPos.Update(GameTime.Zero);
                    _promotionObj.GetTransformModel().Position = promotionParent.GetTransformModel().InvertTransformVector(_targetPos.GetTransformModel().WorldTransform.Position);
                }
            }
        }
    }
}
