/*
 * Plays the lock-it-link jackpot reveal. ProcessAsync gets a UI control from LoadAsync, which
 * reuses the cached one or creates one and adds it under the scene's holder node. It fills every
 * prize slot with a random pick from the model's prize pool and the win slot with the prize
 * actually won. It then waits for the control's ActionEnded event, plays the matching jackpot
 * panel win, publishes a jackpot Won message and waits on that message's task before hiding the
 * control. Release and Dispose remove the control from the scene and dispose it.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot245.LockItLink
{
    public class Slot245LockItLinkController : IDisposable
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _jackpotPanel;
        /// <summary>
        /// Cached between rounds; after Release it is still referenced but disposed, and LoadAsync
        /// detects that through IsDisposed and builds a new one.
        /// </summary>
        private Slot245LockItLinkUiControl _control;

        private readonly Lazy<ContainerNode> _holder;

        public Slot245LockItLinkController(SlotUiControlFactory controlFactory, ISlotSceneProvider sceneProvider,
            IEventAggregator eventAggregator, IJackpotPanel<Slot221JackpotPanelItem> jackpotPanel)
        {
            _controlFactory = controlFactory;
            _eventAggregator = eventAggregator;
            _jackpotPanel = jackpotPanel;

            // The scene lookup is deferred until the first LoadAsync, and Release checks
            // IsValueCreated so it never triggers the lookup when nothing was added.
            _holder = new Lazy<ContainerNode>(() => sceneProvider.SlotScene.FindById<ContainerNode>("lock_it_link_holder"));
        }

        public async Task ProcessAsync(Slot245LockItLinkModel model, System.Threading.CancellationToken token)
        {
            Slot245LockItLinkUiControl control = await LoadAsync(token);

            foreach (Slot245LockItLinkPrizeItem item in control.Items)
            {
                // Each filler slot gets an independent random pick, so the same prize can appear
                // in several slots; the real result is set separately from WonPrize below.
                Slot245LockItLinkItemModel r = RandomUtils.RandomElement(model.Prizes);
                item.SetData(r.JackpotId, r.JackpotMultiplier.Multiplier);
            }

            Slot245LockItLinkItemModel winItem = model.WonPrize;
            control.WinItem.SetData(winItem.JackpotId, winItem.JackpotMultiplier.Multiplier);

            control.Show();
            // The handler is attached before waiting and removed afterwards; the wait ends on the
            // first ActionEnded or when the token is cancelled.
            await TaskHelpers.FromEvent(e => control.ActionEnded += e, e => control.ActionEnded -= e, token);
            await _jackpotPanel.GetItem(i => i.JackpotId == winItem.JackpotId).ShowWinAsync(token);

            JackpotEvents.Won won = new JackpotEvents.Won(model.WonPrize.JackpotItem, winItem.JackpotMultiplier.Multiplier);
            _eventAggregator.SendMessage(won);

            // The control stays visible until whoever handles the Won message completes its task.
            await won.Task;

            control.Hide();
        }

        private async Task<Slot245LockItLinkUiControl> LoadAsync(System.Threading.CancellationToken token)
        {
            if (_control != null && !_control.IsDisposed)
            {
                // A reused control restarts its state machine before new result events are posted
                // through SetData.
                _control.RestartStateMachine();
                return _control;
            }

            _control = await _controlFactory.CreateAndInitializeAsync<Slot245LockItLinkUiControl>(token);
            _holder.Value.AddChild(_control);

            return _control;
        }

        public void Release()
        {
            if (_holder.IsValueCreated && _control != null)
            {
                _holder.Value.RemoveChild(_control, ComponentRemoveMode.Dispose);
            }
        }

        public void Dispose()
        {
            Release();
        }
    }
}
