using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Monosyne.Scene.V3;
using Newtonsoft.Json.Linq;
using Slots.Common;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot272StickyIconsTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private const string Sticky = "TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.";

        [Fact]
        public void APosterWhoseAppearIsCancelledIsUnstuckWithTheOthers()
        {
            var game = new SlotsGame();
            var config = new Slot272BattleConfig();
            config.Load(new JObject());
            var controller = Make("Slot272StickyController", config, RuntimeHelpers.GetUninitializedObject(Type("EngineInteractor.Slot272EngineInteractor")),
                Make("StickyLoader.Slot272StickyLoader", new SlotUiControlFactory(game)), null, null, null);
            var holder = new ContainerNode(game);
            var cancel = new CancellationTokenSource();

            controller.GetType().GetMethod("OnEngineStopped", Any)
                .Invoke(controller, new[] { Make("EngineInteractor.Slot272IconDescriptor", null, 0, false, holder), cancel.Token });
            cancel.Cancel();
            controller.GetType().GetMethod("UnStickIcons").Invoke(controller, null);

            Assert.Empty(holder.Children);
        }

        private static Type Type(string name) => typeof(Slot272BattleConfig).Assembly.GetType(Sticky + name);

        private static object Make(string name, params object[] args) => Activator.CreateInstance(Type(name), Any, null, args, null);
    }
}
