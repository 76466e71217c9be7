/*
 * Slot 134 jackpot handling on a single reel engine. The constructor builds a landing calculator
 * that watches only the jackpot icon. Load adds anticipation sounds for that icon. The base
 * component then asks this class for the win-animation length and calls it to show the inner
 * jackpot popup with the win and icon count.
 */
namespace TelmeRia.Slot.Slot.Slot134.Jackpot
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.SlotCommon;

    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using ReelsEngine.V2ToV3Migration;

    /// <summary>
    /// Jackpot component for slot 134 that keeps the helper so later calls can reach the jackpot
    /// icon id.
    /// </summary>
    internal class Slot134JackpotComponent : BaseSingleEngineJackpotComponent
    {
        private readonly IJackpotHelper _jackpotHelper;

        public Slot134JackpotComponent(JackpotConfig config, IJackpotHelper helper) : base(helper)
        {
            _jackpotHelper = helper;
            // The calculator gets a one-element list, so only the jackpot icon counts toward
            // landings, limited by the config's maximum on reels and minimum to win.
            LandingCalculator = new LandingCalculator(config.MaxJackpotsOnReels, new List<int> { _jackpotHelper.JackpotIconId }, config.JackpotMinimumIconsToWin);
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);

            // Runs after base.Load so anticipation sounds are added on top of whatever the base
            // component loaded.
            LoadAnticipationSounds<SoundPlayerNode>(_jackpotHelper.JackpotIconId);
        }

        protected override int GetWinAnimationTime()
        {
            // Uses the jackpot icon's "anim" action length plus 500 ms; an animation of 1500 ms
            // gives 2000.
            return (int)MachineEnvironment.IconModel.Icon(_jackpotHelper.JackpotIconId).GetActions()["anim"].DurationInMilliseconds + 500;
        }

        protected override async Task ShowPopupAsync(JackpotPanelItem item)
        {
            // The popup is built from its scene path, and its fields are set before it is passed
            // to the controller.
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupWithCollectedIcons>("slot/popups/jackpot/scene.object");
            popup.SetWin(item.WinAmount);
            popup.SetCollectedIconsAmount(item.IconsAmount);
            await PopupController.ShowAsyncV3(popup);
        }
    }
}
