/*
 * Builds a FooterWithMultiplier. It loads the sounds object and wraps the clips "multiplier_0" to
 * "multiplier_3", in that order, into a MultiplierSoundComponent. It then loads the free-spins
 * panel scene named by the slot's resource convention and adds both nodes to the scene. Finally it
 * creates the footer through PostConstructionFactory, with a view bound to that same panel.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.PririTix;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne.Scene.V3;
    using ReelsEngine;
    using ReelsEngine.GameMachine;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using Slots.Common.SlotUi.Footer;
    using Slots.Common.Utils.Machines;
    using System.Collections.Generic;

    public class FooterWithMultiplierComponent : FooterComponent {
        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene) {
            var soundsNode = context.ResourceFactory.Load<AbstractNode>("slot/sounds.object");
            context.Scene.AddChild(soundsNode);
            var soundWrappers = new List<ISoundPlayerWrapper>();
            // Exactly four clips; their order is the order GoToNextSound steps through.
            for(var i = 0; i < 4; i++) {
                soundWrappers.Add(SoundPlayerWrapperBuilder.ToSoundWrapper(soundsNode.FindById<AbstractNode>(string.Format("multiplier_{0}", i)).GetSound()));
            }
            var multiplierSounds = new MultiplierSoundComponent(soundWrappers);
            var freespinsPanel = context.ResourceFactory.Load<AbstractNode>(context.SlotParams.ResourceConvention.FreespinsPanelSceneName);
            freespinsPanel.DrawOrder = 2;
            context.Scene.AddChild(freespinsPanel);
            return PostConstructionFactory.Create(() => new FooterWithMultiplier(context.ResponseWrapper.AutoSpinEnabled, freespinsPanel, multiplierSounds, new FooterWithMultiplierView(freespinsPanel), context.EventAggregator), footerScene);
        }
    }
}
