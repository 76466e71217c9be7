using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources;
using TelmeRia.Core.ReelNetAPI;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter
{
    /// <summary>
    /// A pick-one scatter mini game on the scene its machine names: the buttons are the scene's
    /// "item_0", "item_1", ... (as the pick games name their items). The first press sends the
    /// button's index as the player's choice; the machine then plays the pick with the answer and
    /// reveals the rest, and the popup closes with the answer kept in MiniGameResult.
    /// </summary>
    [DynamicSceneResource("{scenePath}")]
    public abstract class ScatterMinigamePopupV3 : PopupV3Layout<ScatterResponse>
    {
        private const string ButtonPattern = "item_{0}";

        private IScatterGameRequestor _scatterGameRequestor;

        protected ScatterMinigamePopupV3(ContainerNode node) : base(node)
        {
        }

        protected List<ButtonNode> Buttons { get; private set; } = new List<ButtonNode>();

        protected ButtonNode PressedButton { get; private set; }

        /// <summary>
        /// The answer to the player's pick; null until the pick was answered.
        /// </summary>
        public ScatterResponse MiniGameResult { get; private set; }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Buttons = Utils.FindAllByPattern<ButtonNode>(_sceneObject, ButtonPattern).ToList();
            foreach (var button in Buttons)
            {
                var pressed = button;
                button.Clicked += () => OnButtonClicked(pressed);
            }
        }

        public virtual void PostInitialize(IScatterGameRequestor scatterGameRequest, SpinResult spinResult)
        {
            _scatterGameRequestor = scatterGameRequest;
        }

        /// <summary>
        /// Plays the picked button's reveal for the answer.
        /// </summary>
        protected abstract Task ProcessButtonClickAsync(ScatterResponse result);

        /// <summary>
        /// Reveals the buttons not picked and shows the win.
        /// </summary>
        protected abstract Task ProcessFinishSequenceAsync(ScatterResponse clickResult, int selectedIndex);

        protected Task StartActionAsync(AbstractIntervalAction action)
        {
            return FramePulse.StartActionAsync(action, _cancelationToken);
        }

        /// <summary>
        /// Only the first press counts: the buttons are disabled before the choice is sent.
        /// </summary>
        private async void OnButtonClicked(ButtonNode button)
        {
            if (PressedButton != null)
            {
                return;
            }

            PressedButton = button;
            Buttons.ForEach(b => b.Disabled = true);

            var selectedIndex = Buttons.IndexOf(button);
            MiniGameResult = await _scatterGameRequestor.SendScatterRequestAsync(selectedIndex);

            await ProcessButtonClickAsync(MiniGameResult);
            await ProcessFinishSequenceAsync(MiniGameResult, selectedIndex);

            Close(MiniGameResult);
        }
    }
}
