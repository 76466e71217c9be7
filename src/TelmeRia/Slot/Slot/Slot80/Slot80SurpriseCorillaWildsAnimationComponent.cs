/*
 * Runs the surprise wild feature as a step of the spin flow. It is skipped during free spins, on
 * spins without win lines, and when no surprise icon is visible. Otherwise it holds the shared
 * awaiter until the animation task ends. The animation object is created in Load, initialized in
 * Initialize and released in Dispose.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    #region Using Directives

    using TelmeRia.Core;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.Slot.Slot79;
    using TelmeRia.Slot.SlotCommon;
    using System.Linq;

    #endregion Using Directives

    #region Class Definition

    internal class Slot80SurpriseCorillaWildsAnimationComponent : SlotComponent, IRunnerComponent
    {
        #region Fields

        private readonly FooterComponent _footerComponent;

        private Slot80SurpriseCorillaWildsAnimation _animation;

        #endregion Fields

        #region Methods

        public Slot80SurpriseCorillaWildsAnimationComponent(FooterComponent footerComponent)
        {
            _footerComponent = footerComponent;
        }

        public override void Load(LoadContext context)
        {
            _animation = new Slot80SurpriseCorillaWildsAnimation(context);
        }

        public override void Initialize()
        {
            _animation.Initialize(MachineEnvironment);
        }

        /// <summary>
        /// async void because the runner contract returns nothing. Completion is reported through
        /// the awaiter instead.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (_footerComponent.Footer.IsFreeSpins || CurrentResponse.WinLines.Count == 0 || !ContainsSurpriseWild(CurrentResponse))
            {
                return;
            }
            // Taking a reference before awaiting keeps whoever waits on the awaiter waiting.
            // Release is reached only once the animation task completes, so an exception thrown by
            // the await would skip it.
            awaiter.AddRef();
            await _animation.StartAnimation(CurrentResponse);
            awaiter.Release();
        }

        /// <summary>
        /// True as soon as any visible cell holds a surprise icon index. Empty view reels give
        /// false.
        /// </summary>
        private bool ContainsSurpriseWild(SpinResponse response)
        {
            for (int viewYIndex = 0; viewYIndex < response.ViewReels.Count; viewYIndex++)
            {
                for (int viewXIndex = 0; viewXIndex < response.ViewReels[viewYIndex].Count; viewXIndex++)
                {
                    var icon = response.ViewReels[viewYIndex][viewXIndex];

                    if (Slot80Constants.SURPRISE_ICONS_INDEXES.Contains(icon))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void Dispose()
        {
            _animation?.Dispose();

            base.Dispose();
        }

        #endregion Methods
    }
    #endregion Class Definition
}
