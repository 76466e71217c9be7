/*
 * Builds the Slot78 footer. It loads the sounds object into the scene and gathers multiplier sound
 * players from the nodes multiplier_0 to multiplier_3. It loads the free-spins panel at draw order
 * 2, then creates the footer through PostConstructionFactory. Initialize later hands the game
 * state machine to the footer, which then subscribes to its states.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot78;
using Slots.Common.SlotUi.Footer;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.PririTix;

namespace TelmeRia.Slot.Slot.Slot78
{
    public class Slot78FooterWithMultiplierComponent : FooterWithGameStateMachine
    {
        private const int DEFAULT_SOUNDS_COUNT = 4;

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            var sounds = context.ResourceFactory.Load<AbstractNode>("slot/sounds.object");
            context.Scene.AddChild(sounds);

            var soundPlayers = new List<ISoundPlayerWrapper>();

            for (var i = 0; i < DEFAULT_SOUNDS_COUNT; i++)
            {
                // Missing nodes are skipped, so list slots shift: without multiplier_1,
                // multiplier_2 becomes slot 1. Each player comes from the node's first child.
                var node = sounds.FindById<AbstractNode>($"multiplier_{i}");
                if (node != null)
                    soundPlayers.Add(node.Children[0].ToSoundWrapper());
            }

            var multiplierSounds = new MultiplierSoundComponent(soundPlayers);

            var freespinsPanel =
                context.ResourceFactory.Load<AbstractNode>(context.SlotParams.ResourceConvention
                    .FreespinsPanelSceneName);

            freespinsPanel.DrawOrder = 2;
            context.Scene.AddChild(freespinsPanel);

            return PostConstructionFactory.Create<Slot78FooterWithMultiplier, ISlotFooter>(
                () => new Slot78FooterWithMultiplier(context.ResponseWrapper.AutoSpinEnabled, freespinsPanel,
                    multiplierSounds, context.EventAggregator), footerScene);
        }

        public override void Initialize()
        {
            // Runs base.Initialize first, which the footer cast relies on. The cast throws
            // InvalidCastException if _footer is any other type.
            base.Initialize();
            ((Slot78FooterWithMultiplier)_footer).Initialize(GameStateMachine);
        }
    }
}
