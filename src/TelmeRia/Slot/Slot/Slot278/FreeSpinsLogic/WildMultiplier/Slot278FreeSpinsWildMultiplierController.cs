/*
 * Manages the multiplier display for one reel. It creates a multiplier UI control through the
 * factory, attaches it under the scene container named for this reel, and sets the control's value
 * from the data provider. The control reference is the only mutable state. Show always creates a
 * new control, update creates one only when there is none or the current one is disposed, and hide
 * detaches the current control from the container.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278FreeSpinsWildMultiplierController : ISlot278FreeSpinsWildMultiplierController
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly ISlot278WildMultiplierDataProvider _dataProvider;
        private readonly SlotUiControlFactory _controlFactory;
        private readonly int _reelId;
        /// <summary>
        /// Lazy, so the scene is not searched until the container is first used; for example, reel
        /// id 2 looks up multiplier_panel_holder_2.
        /// </summary>
        private readonly Lazy<ContainerNode> _container;

        /// <summary>
        /// Holds the control most recently created; hide leaves this reference in place.
        /// </summary>
        private Slot278WildMultiplierUiControl _multiplier;

        public Slot278FreeSpinsWildMultiplierController(ISlotSceneProvider sceneProvider, ISlot278WildMultiplierDataProvider dataProvider,
            SlotUiControlFactory controlFactory, int reelId)
        {
            _sceneProvider = sceneProvider;
            _dataProvider = dataProvider;
            _controlFactory = controlFactory;
            _reelId = reelId;
            _container = new Lazy<ContainerNode>(() => sceneProvider.SlotScene
                .FindById<ContainerNode>($"multiplier_panel_holder_{_reelId}"));
        }

        public async Task ShowMultiplierAsync(CancellationToken token)
        {
            // Creates a fresh control even if one already exists; the update that follows then
            // finds it created and only sets its value.
            await CreateMultiplierAsync(token);
            await UpdateMultiplierAsync(token);
        }

        public async Task UpdateMultiplierAsync(CancellationToken token)
        {
            // A missing or disposed control is recreated, so update can run without a prior show.
            if (IsMultiplierCreated() == false)
            {
                await CreateMultiplierAsync(token);
            }

            await _multiplier.SetMultiplierAsync(_dataProvider.GetMultiplier(_reelId), token);
        }

        private async Task CreateMultiplierAsync(CancellationToken token)
        {
            _multiplier = await _controlFactory.CreateAndInitializeAsync<Slot278WildMultiplierUiControl>(token);
            // Checked before AddChild, so the container is only given a control that passed this
            // check.
            _multiplier.ThrowCanceledIfNull();
            _container.Value.AddChild(_multiplier);
        }

        public void HideMultiplier()
        {
            // The reference is kept after removal; a later update sets the value on this same
            // detached control unless it has been disposed.
            _container.Value.RemoveChild(_multiplier, ComponentRemoveMode.ByReparent);
        }

        private bool IsMultiplierCreated()
        {
            return _multiplier != null && _multiplier.IsDisposed == false;
        }
    }
}
