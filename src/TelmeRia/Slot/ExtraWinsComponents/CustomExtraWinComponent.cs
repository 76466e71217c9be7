using System.Reflection;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// A machine's own big and mega win, in place of the common BigWinComponent and MegaWinComponent: at the end
    /// of a spin whose win is a mega win (else a big win) that the machine has enabled, the win's scene is put on
    /// the slot scene and its animation state is played; the spin ends when the animation has played and the
    /// scene has stayed the hide delay (seconds) more, then the scene is taken off. A scene without that state
    /// shows nothing. Made with no arguments it plays the "anim" state of the custom big and mega win scenes
    /// (CustomBigWinPopup's and CustomMegaWinPopup's).
    /// </summary>
    public class CustomExtraWinComponent : BaseExtraWinComponent
    {
        private const string DefaultAnimation = "anim";

        private readonly string _bigWinScenePath;
        private readonly string _bigWinAnimation;
        private readonly string _megaWinScenePath;
        private readonly string _megaWinAnimation;
        private readonly float _hideDelay;

        private LoadContext _context;
        private AbstractNode _bigWinScene;
        private AbstractNode _megaWinScene;

        public CustomExtraWinComponent()
            : this(ScenePath<CustomBigWinPopup>(), DefaultAnimation, ScenePath<CustomMegaWinPopup>(), DefaultAnimation, 0f)
        {
        }

        public CustomExtraWinComponent(string bigWinScenePath, string bigWinAnimation, string megaWinScenePath,
            string megaWinAnimation, float hideDelay)
        {
            _bigWinScenePath = bigWinScenePath;
            _bigWinAnimation = bigWinAnimation;
            _megaWinScenePath = megaWinScenePath;
            _megaWinAnimation = megaWinAnimation;
            _hideDelay = hideDelay;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _context = context;
            _bigWinScene = Utils.Load(context.ResourceFactory, _bigWinScenePath) as AbstractNode;
            _megaWinScene = Utils.Load(context.ResourceFactory, _megaWinScenePath) as AbstractNode;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            var features = MachineEnvironment.PluginFeatures;
            if (features.IsMegaWinEnabled && winType.IsMegaWin())
                Show(_megaWinScene, _megaWinAnimation, awaiter);
            else if (features.IsBigWinEnabled && winType.IsBigWin())
                Show(_bigWinScene, _bigWinAnimation, awaiter);
        }

        private void Show(AbstractNode scene, string animation, Awaiter<bool> awaiter)
        {
            var play = scene?.PostStateMachineEventAndWait(animation);
            if (play == null)
                return;

            awaiter.AddRef();
            _context.Scene.AddChild(scene);
            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

            var celebration = new SeriesAction(play, new EmptyIntervalAction(_hideDelay * 1000f));
            celebration.Done += () =>
            {
                _context.Scene.RemoveChild(scene);
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
                awaiter.Release();
            };
            new ActionActivator(MachineEnvironment.Game.FramePulse, celebration).Start();
        }

        public override void Dispose()
        {
            _bigWinScene?.Dispose();
            _megaWinScene?.Dispose();
            base.Dispose();
        }

        private static string ScenePath<TPopup>()
        {
            return typeof(TPopup).GetCustomAttribute<SlotResourceAttribute>().GetPath();
        }
    }
}
