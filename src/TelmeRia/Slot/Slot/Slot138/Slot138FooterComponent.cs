/*
 * Builds this slot's footer panel, initialises it once the game scene loads, hides the footer root
 * from free-spin count updates until the free-spin end event, and skips setting the win whenever
 * the explode-animation helper reports an explosion. CreateFooter must run before
 * OnGameSceneLoaded, which uses the panel it stores.
 */
using ContentSystem.Scenes;
using TelmeRia.Core.Defaults;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Events;
using Slots.Common.SlotUi.Footer;
using Monosyne.Components;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot138
{
    /// <summary>
    /// Footer that hides itself during free spins and leaves the win amount to the wild multiplier
    /// animation.
    /// </summary>
    internal class Slot138FooterComponent :
        FooterWithGameStateMachine
    {
        private const string FreeSpinsTextName = "freespins_text";
        private const string TotalWinTextName = "txt_bonus_win";
        private readonly Slot138ExplodeAnimationHelper _explodeAnimationHelper;
        private FooterWithOverlayPanel _footerWithOverlayPanel;

        public Slot138FooterComponent([NotNull] Slot138ExplodeAnimationHelper explodeAnimationHelper)
        {
            _explodeAnimationHelper = explodeAnimationHelper;
        }

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The panel is kept in a field because OnGameSceneLoaded initialises it later; if
            // CreateFooter has not run, that call fails on null.
            _footerWithOverlayPanel = PostConstructionFactory.Create(
                () => new Slot138Footer(context.ResponseWrapper.AutoSpinEnabled,
                    context.EventAggregator,
                    FreeSpinsTextName, TotalWinTextName), footerScene);

            return _footerWithOverlayPanel;
        }

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            _footerWithOverlayPanel.Initialize(scene);
        }

        //Disable scene visibility during FreeSpins
        public override void Handle(TelmeRia.Core.EventArgs.FreeSpins.UpdateCount message)
        {
            base.Handle(message);
            // Hiding follows the base handler on every count update, so the footer stays hidden
            // until End clears it.
            Footer.SlotFooter.RootComponent.Hidden = true;
        }

        public override void Handle(End message)
        {
            base.Handle(message);
            // Visibility returns only after the base End handling has run.
            Footer.SlotFooter.RootComponent.Hidden = false;
        }

        public override void Handle(SlotEvents.Win message)
        {
            // When wilds explode, the win value reaches the footer through the explosion's flight,
            // so it is not set here.
            if (_explodeAnimationHelper.IsExplodeAnimation())
            {
                return;
            }

            // Without an explosion, the footer shows the win directly, with the free-spins amount
            // cast to long.
            _footer.SetWin(message.Count, (long)message.FreeSpinsAmount);
        }
    }
}
