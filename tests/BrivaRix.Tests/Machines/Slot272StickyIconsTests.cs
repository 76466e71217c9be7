/*
 * Builds Slot272's sticky icon controller by name with an engine interactor created without a
 * constructor, a sticky loader, a battle config loaded from an empty JSON object, and a stub that
 * serves as start response, bet manager and slot id provider. Each test starts a poster icon
 * descriptor whose holder is _holder, cancels the token, then calls UnStickIcons and expects the
 * holder to have no children. xUnit creates a new instance for each test, so the game, holder,
 * poster, interactor and token are fresh each time.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Monosyne.Scene.V3;
using Newtonsoft.Json.Linq;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot272StickyIconsTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Namespace prefix that Type joins with the short names passed to it.
        /// </summary>
        private const string Sticky = "TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.";
        private readonly SlotsGame _game = new SlotsGame();
        private readonly ContainerNode _holder;
        /// <summary>
        /// GetUninitializedObject creates the interactor without running a constructor, so its
        /// fields keep their default values until a test sets them.
        /// </summary>
        private readonly object _poster, _interactor = RuntimeHelpers.GetUninitializedObject(Type("EngineInteractor.Slot272EngineInteractor"));
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public Slot272StickyIconsTests()
        {
            _holder = new ContainerNode(_game);
            // The poster descriptor gets _holder as its last argument, and each test checks that
            // holder's children.
            _poster = Make("EngineInteractor.Slot272IconDescriptor", null, 0, false, _holder);
        }

        [Fact]
        public void APosterWhoseAppearIsCancelledIsUnstuckWithTheOthers()
        {
            var controller = Controller();

            // The poster and the token are OnEngineStopped's two arguments; the token is cancelled
            // right after the call returns.
            controller.GetType().GetMethod("OnEngineStopped", Any).Invoke(controller, new[] { _poster, _cancel.Token });
            _cancel.Cancel();
            controller.GetType().GetMethod("UnStickIcons").Invoke(controller, null);

            Assert.Empty(_holder.Children);
        }

        [Fact]
        public void InitialPostersWhoseShowIsCancelledAreUnstuckWithTheOthers()
        {
            // Creates an instance of the list type that the _initialIcons field declares, so the
            // field can be set without naming that type.
            var icons = (IList) Activator.CreateInstance(_interactor.GetType().GetField("_initialIcons", Any).FieldType);
            // A parameterless delegate returning the poster, typed Func of the poster's runtime
            // type by Expression.Lambda, so it fits the list's element type.
            icons.Add(Expression.Lambda(Expression.Constant(_poster)).Compile());
            _interactor.GetType().GetField("_initialIcons", Any).SetValue(_interactor, icons);
            var controller = Controller();

            controller.GetType().GetMethod("ShowInitialIconsAsync").Invoke(controller, new object[] { _cancel.Token });
            _cancel.Cancel();
            controller.GetType().GetMethod("UnStickIcons").Invoke(controller, null);

            Assert.Empty(_holder.Children);
        }

        private object Controller()
        {
            var config = new Slot272BattleConfig();
            config.Load(new JObject());
            var start = new Start();
            // The loader gets a UI control factory on this game, and the same Start stub fills the
            // last two arguments.
            return Make("Slot272StickyController", config, _interactor, Make("StickyLoader.Slot272StickyLoader", new SlotUiControlFactory(_game)), null, start, start);
        }

        private static Type Type(string name) => typeof(Slot272BattleConfig).Assembly.GetType(Sticky + name);

        private static object Make(string name, params object[] args) => Activator.CreateInstance(Type(name), Any, null, args, null);

        private sealed class Start : IStartGameResponseProvider, IBetManagerProvider, ICurrentSlotIdStorage
        {
            /// <summary>
            /// The bet manager is built on this stub, which also serves as its slot id storage.
            /// </summary>
            public Start() => BetManager = new Bet(this);
            public SpinResponse Current => null;
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; } = new StartGameResponse();
            public GameFeatureManager BetManager { get; }
            public int CurrentSlotId => 272;
            public bool IsInSlot => true;
        }

        private sealed class Bet : StaticLinesBetManager
        {
            public Bet(ICurrentSlotIdStorage slot) : base(slot, null, null)
            {
            }

            /// <summary>
            /// Total bet fixed at 1.
            /// </summary>
            public override long TotalFeatureValue => 1;
        }
    }
}
