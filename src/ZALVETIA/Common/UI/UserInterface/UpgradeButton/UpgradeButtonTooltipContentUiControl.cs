/*
 * Holds a row of tooltip item controls and drives them as a group. AddIcon places each item both
 * in the scene's icon layout and in a list. The other methods apply a state or animation to every
 * item in the order they were added. Intro and outro start each item's animation without awaiting
 * it and wait 25 ms before the next, so the animations overlap in a stagger.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.UpgradeButton
{
    [NotUniquePerMoment(2), SceneResource("UpgradeButton/Tooltip/iconContainer.object")]
    public class UpgradeButtonTooltipContentUiControl : UiControl
    {
        protected LinearLayoutGroupNode _iconsContainer;
        private readonly IFramePulse _framePulse;
        private readonly List<UpgradeButtonTooltipItemUiControl> _items;

        public int ItemsOnView => _items.Count;
        private const int ItemAnimationsDelayMs = 25;

        public UpgradeButtonTooltipContentUiControl(AbstractNode rootNode, IFramePulse framePulse) : base(rootNode)
        {
            _framePulse = framePulse;
            _items = new List<UpgradeButtonTooltipItemUiControl>();
        }

        /// <summary>
        /// The returned task finishes after the last 25 ms wait, not when the item animations end.
        /// With no items it finishes at once. The token is passed to items but not to the waits.
        /// </summary>
        public async Task IntroAsync(CancellationToken token)
        {
            foreach (var item in _items)
            {
                item.IntroAsync(token);
                await GameTimer.Wait(ItemAnimationsDelayMs, _framePulse);
            }
        }

        public async Task OutroAsync(CancellationToken token)
        {
            foreach (var item in _items)
            {
                item.OutroAsync(token);
                await GameTimer.Wait(ItemAnimationsDelayMs, _framePulse);
            }
        }

        public void SetDisabledState()
        {
            foreach (var item in _items)
            {
                item.SetDisableState();
            }
        }

        public void SetEmptyState()
        {
            foreach (var item in _items)
            {
                item.SetEmptyState();
            }
        }

        /// <summary>
        /// Uses _iconsContainer, so it only works after InitializeComponents has run.
        /// </summary>
        public void AddIcon(UpgradeButtonTooltipItemUiControl itemUiControl)
        {
            _iconsContainer.AddLayoutElementAsChild(itemUiControl);
            _items.Add(itemUiControl);
        }

        /// <summary>
        /// state is the index of the last enabled item. For four items and state 1, all are first
        /// enabled, then items 2 and 3 are disabled. A state at or past the count leaves all
        /// enabled, and -1 disables every item without enabling any first.
        /// </summary>
        public void SetState(int state)
        {
            if (state == -1)
            {
                _items.ForEach(i => i.ItemEnableStates_Disabled());
                return;
            }

            for (var i = 0; i < _items.Count; i++)
            {
                _items[i].SetEnabledState();
            }

            for (var i = state + 1; i < _items.Count; i++)
            {
                _items[i].SetDisableState();
            }
        }

        protected override void InitializeComponents()
        {
            _iconsContainer = _sceneObject.FindById<LinearLayoutGroupNode>("iconsContainer");

            base.InitializeComponents();
        }
    }
}
