/*
 * Runs the Slot65 scatter pick game in a popup of type TPopup. A click on a popup item raises a
 * selection, which is sent to the server with the scatter pay table applied. The chosen
 * ScatterInfo is stored and the popup's "button_0" is wired as a confirmation. Ending the game
 * disposes it, completes any pending task, sends free-spin and scatter-finished messages, and
 * moves the reels to MakeRequest using the free-spin transition action.
 * AdvancedTouchableScatterGame builds the popup and the round message. Slot65ScatterPopupBase
 * disables every item after the first click.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Slot.Slot14;
using Monosyne;
using Monosyne.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Animations;
using Monosyne.Scene.V3.Animations;
using Monosyne.Scene.V3.Widgets.Label;
using Monosyne.Tools.Localization;

namespace TelmeRia.Slot.Slot.Slot65
{
    internal class AdvancedScatterGameComponent<TPopup> : ScatterGameComponent
        where TPopup : Slot65ScatterPopupBase
    {
        private readonly bool _onCenter;
        private TaskCompletionSource<bool> _taskCompletionSource;
        private GameComponent _conformationButton;
        private ScatterInfo _selectedScatterInfo;

        public AdvancedScatterGameComponent(ScatterType scatterType, bool onCenter = false)
            : base(scatterType)
        {
            _onCenter = onCenter;
        }

        /// <summary>
        /// On iPad the scene is centred even when _onCenter is false. The iPad scale step is called
        /// on every platform.
        /// </summary>
        protected virtual void CorrectView(GameComponent scene)
        {
            if (_onCenter)
            {
                scene.CenterSceneFullPosition();
            }

            scene.GetTransformModel().AddIpadScale();

            if (Utils.IsIPad)
            {
                scene.CenterSceneFullPosition();
            }
        }

        /// <summary>
        /// The end handler is removed before Dispose, and the stored selection and button are
        /// cleared before the base unload runs.
        /// </summary>
        public override void Unload(SlotCommon.LoadContext context)
        {
            if (_scatterGame != null)
            {
                _scatterGame.ScatterGameEnded -= OnScatterGameEnded;
                _scatterGame.Dispose();
            }

            _selectedScatterInfo = null;
            _conformationButton = null;

            base.Unload(context);
        }

        /// <summary>
        /// The method is async void, so an exception from the request surfaces on the
        /// synchronization context rather than reaching the caller.
        /// </summary>
        protected override async void OnSelectionScatter(int selection)
        {
            var scatterResponse = await ApiRequestHelper.SpinData<ScatterResponse>(apiRequest =>
            {
                apiRequest.Selection = selection;
                MachineEnvironment.ScatterPayTableModifier.ModifyScatterPayTable(apiRequest);
            });

            // The popup's item index is used directly as the index into the response's
            // ScatterInfos.
            _selectedScatterInfo = scatterResponse.ScatterInfos[selection];
            var message = new UnlockMessage { Popup = _scatterGame.Scene };

            _conformationButton = _scatterGame.Scene.GetChildByPattern<GameComponent>("button_{0}", 0);
            // The confirmation handler is wired before the unlock message is sent for the popup.
            _conformationButton.SubscribeOnClicked(OnScatterGameEnded);
            Sender.SendMessageAsync(message);
        }


        /// <summary>
        /// When a confirmation button was wired, it is detached. Otherwise the handler is detached
        /// from the game's ScatterGameEnded event, so the handler is not called a second time
        /// through the same route.
        /// </summary>
        protected override void OnScatterGameEnded()
        {
            if (_conformationButton != null)
            {
                _conformationButton.UnsubscribeOnClicked(OnScatterGameEnded);
            }
            else
            {
                _scatterGame.ScatterGameEnded -= OnScatterGameEnded;
            }

            _scatterGame.Dispose();
            // The null-conditional call and TrySetResult make this a no-op when there is no task
            // or it has already completed.
            _taskCompletionSource?.TrySetResult(true);
            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.FreeSpinInResult>();
            // Without a stored selection, the free-spin mode id defaults to 0.
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.ScatterIsFinished { FreeSpinModeId = _selectedScatterInfo?.Id ?? 0 });
            // The scatter-to-MakeRequest transition takes over the free-spin transition's action
            // before the jump, so MakeRequest is entered the way it is after free spins.
            _reelsGame.GameLogic.ScatterToMakeRequest.Action = _reelsGame.GameLogic.FreeSpinToMakeRequest.Action;
            _reelsGame.GameLogic.GoTo(ReelsStates.MakeRequest);
        }

        protected override AbstractScatterGame CreateScatterGame(ScatterType scatterType)
        {
            return new AdvancedTouchableScatterGame<TPopup>(MachineEnvironment);
        }
    }

    internal class AdvancedTouchableScatterGame<TPopup> : TouchableScatterGame
        where TPopup : Slot65ScatterPopupBase
    {
        private readonly SlotUiControlFactory _controlFactory;
        private TPopup _popup;

        public AdvancedTouchableScatterGame(MachineEnvironment environment)
            : base(environment)
        {
            _controlFactory = environment.SlotUiControlFactory;
        }

        /// <summary>
        /// Of the parameters, only resourceFactory is read. The popup comes from the UI control
        /// factory, and ending the scatter game closes it.
        /// </summary>
        public override void Create(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.List<int>> viewReels, int scatterId, Slots.Common.Machines.IResourceFactory resourceFactory, string nameScene)
        {
            _popup = _controlFactory.CreateAndInitialize<TPopup>(Array.Empty<object>());
            Scene = _popup;
            _popup.ItemSelected += RaiseScatterSelected;
            _queueExecuterMessager = new QueueExecuterMessager(resourceFactory, "slot/scatterExecutor.xml", Scene);
            _queueExecuterMessager.OnMessageEnded += OnOnMessageEnded;
            ScatterGameEnded += () => _popup.Close();
        }

        /// <summary>
        /// Null entries are skipped, while ItemIndexes keeps their original positions. For example,
        /// ScatterInfos [A, null, B] gives IconIndexes [A.Id, B.Id], ItemIndexes [0, 2] and
        /// AllValues [A.FreeSpinCount, B.FreeSpinCount].
        /// </summary>
        protected override RoundMessage CreateMessageResult(ScatterResponse scatterResponse, int selection)
        {
            var roundMessage = new RoundMessage(MessageResult.Failed);
            var scatterGameItems = scatterResponse.ScatterInfos;
            var rvalues = new System.Collections.Generic.List<object>();
            var iconIndexes = new System.Collections.Generic.List<int>();
            var itemIndexes = new System.Collections.Generic.List<int>();

            for (var i = 0; i < scatterGameItems.Count; i++)
            {
                if (scatterGameItems[i] == null)
                {
                    continue;
                }

                iconIndexes.Add(scatterGameItems[i].Id);
                itemIndexes.Add(i);
                rvalues.Add(scatterGameItems[i].FreeSpinCount);
            }

            // The selection indexes the response itself, so the icon is read from there rather
            // than from the compacted list.
            roundMessage.SetValue("SelectedIconIndex", scatterGameItems[selection].Id);
            roundMessage.SetValue("IconIndexes", iconIndexes);
            roundMessage.SetValue("SelectedIndex", selection);
            roundMessage.SetValue("ItemIndexes", itemIndexes);
            roundMessage.AllValues = rvalues;

            return roundMessage;
        }

        /// <summary>
        /// The body is empty, so nothing runs on start.
        /// </summary>
        public override void Start()
        {
        }
    }

    /// <summary>
    /// Popup base for Slot65 scatter picks. Its clickable items are the children that match
    /// "item_{0}".
    /// </summary>
    public abstract class Slot65ScatterPopupBase : ZALVETIA.Common.UI.UserInterface.Popups.PopupV3Layout<Unit>
    {
        private System.Collections.Generic.IList<Monosyne.Scene.V3.Widgets.AbstractButtonNode> _items;

        public Action<int> ItemSelected;

        public Slot65ScatterPopupBase(Monosyne.Scene.V3.ContainerNode node) : base(node) { }

        protected override void OnInitialize()
        {
            _items = _sceneObject.GetAllChildByPattern<Monosyne.Scene.V3.Widgets.AbstractButtonNode>("item_{0}");

            for (int i = 0; i < _items.Count; i++)
            {
                // The index is copied per iteration so that each click handler reports its own
                // item.
                int itemIndex = i;
                _items[i].Clicked += () => OnItemSelected(itemIndex);
            }
        }
        /// <summary>
        /// Every item is disabled before the selection is raised.
        /// </summary>
        private void OnItemSelected(int index)
        {
            foreach (var item in _items)
            {
                item.Disabled = true;
            }

            ItemSelected?.Invoke(index);
        }
    }
}
