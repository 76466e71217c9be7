/*
 * Shared base for fallen-icon prize payouts. A caller asks CanProcessType whether a prize type is
 * in this processor's list, then calls ProcessAsync, which casts the icon to the Slot245 type and
 * hands it to the subclass. Subclasses call MoveToFooterAsync to fly one shared scene particle
 * from the icon to the footer's win holder, then SetTotalWinAsync to animate the footer total
 * upward and pause. The particle is looked up once and reused. It is moved under the win holder
 * for the flight and put back under its earlier parent afterward; a field keeps that parent
 * between the two steps.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils.Tweeners;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public abstract class Slot245FallenIconPrizeProcessorBase : IFallenIconPrizeProcessor
    {
        #region Fields

        protected readonly IList<int> PrizeTypes;
        protected readonly IFramePulse FramePulse;
        protected readonly ISpinStopFooter Footer;
        protected readonly ISlotSceneProvider SceneProvider;
        protected readonly IReelEngine ReelEngine;
        protected readonly IFooterFreeSpinsTotalWinController TotalWinController;

        private ControlNode _particle;
        private AbstractNode _particleParent;

        #endregion

        #region Properties

        /// <summary>
        /// The particle is found by id in the slot scene on first use, and that node is cached for
        /// later calls.
        /// </summary>
        private ControlNode Particle =>
            _particle ?? (_particle = SceneProvider.SlotScene.FindById<ControlNode> ("particle"));

        #endregion

        #region Ctors

        public Slot245FallenIconPrizeProcessorBase ( IList<int> prizeTypes ,
            IFramePulse framePulse ,
            ISpinStopFooter footer ,
            ISlotSceneProvider sceneProvider ,
            IReelEngine reelEngine ,
            IFooterFreeSpinsTotalWinController totalWinController )
        {
            PrizeTypes = prizeTypes;
            FramePulse = framePulse;
            Footer = footer;
            SceneProvider = sceneProvider;
            ReelEngine = reelEngine;
            TotalWinController = totalWinController;
        }

        #endregion

        #region Methods

        protected abstract Task ProcessAsync ( ISlot245FallenIcon icon, CancellationToken token );

        public bool CanProcessType ( int prizeType )
        {
            return PrizeTypes.Contains (prizeType);
        }

        public Task ProcessAsync ( IFallenIcon icon, CancellationToken token )
        {
            // The hard cast throws InvalidCastException when the icon is not an
            // ISlot245FallenIcon.
            return ProcessAsync ((ISlot245FallenIcon) icon, token);
        }

        protected async Task MoveToFooterAsync ( IFallenIcon icon, CancellationToken token )
        {
            // The prize graphic is reset and the particle is switched to this prize type's state.
            // Then the particle is moved under the win holder and placed at the icon's position
            // plus the reel engine's icon-middle offset.
            icon.CollectPrize ( );
            SetParticleState (icon.PrizeType);
            MoveToFooter ( );
            Particle.TransformModel.Position = Particle.GetPositionRelativeTo (icon.Node) +
                                               ReelEngine.GetIconMiddlePositionOffset ( );

            // The flight lasts 500 in the units WithDuration uses. Its quartic ease-in starts slow
            // and speeds up as it nears the win holder.
            var action = new MoveToObjectV3 (Particle, Footer.SlotFooter.WinHolder).WithDuration (500f)
                .WithInterpolateFunction (Vector2D.LinearInterpolationDelegate)
                .WithTimeFunction (t => Quart.EaseIn (t, 0f, 1f));

            await FramePulse.StartActionAsync (action, token);
            // A cancellation here throws before ReturnToParent and HideParticle run, so neither
            // step happens.
            token.ThrowIfCancellationRequested ( );

            ReturnToParent (token);
            HideParticle ( );
        }

        protected Task SetTotalWinAsync ( long iconTotalWin, CancellationToken token )
        {
            // The target is the controller's current total plus this icon's win, so successive
            // icons add up. For example, a current total of 1000 plus 400 animates to 1400, and
            // then the method waits 1000 on the frame-pulse timer.
            TotalWinController.StartDigitAnimation (TotalWinController.CurrentTotalWin + iconTotalWin);
            return GameTimer.Wait (1000, FramePulse, token);
        }

        private void SetParticleState ( int prizeType )
        {
            // The event name is built from the prize type; for example, type 3 posts particle_3.
            Particle.PostStateMachineEvent ($"particle_{prizeType}");
        }

        private void HideParticle ( )
        {
            Particle.PostStateMachineEvent ("default");
        }

        private void MoveToFooter ( )
        {
            // The current parent is saved so that ReturnToParent can add the particle back to it.
            _particleParent = Particle.Parent;
            _particleParent.RemoveChild (Particle);
            Footer.SlotFooter.WinHolder.AddChild (Particle);
        }

        private void ReturnToParent ( CancellationToken token )
        {
            // The particle is not moved back when the token is cancelled or when the footer or its
            // slot footer is null or disposed; it stays where it is.
            if (token.IsCancellationRequested ||
                Footer == null ||
                Footer.IsDisposed ||
                Footer.SlotFooter == null) return;

            Footer.SlotFooter.WinHolder.RemoveChild (Particle);
            // _particleParent is null only if MoveToFooter has never run, and then nothing is
            // re-added.
            _particleParent?.AddChild (Particle);
        }

        #endregion
    }
}
