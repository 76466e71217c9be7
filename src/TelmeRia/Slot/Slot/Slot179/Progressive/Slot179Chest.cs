/*
 * Wraps one progressive chest in the scene. The constructor finds the chest node, its prize text
 * and three animations from the chest id, and reads the bet value for the bet id from the feature
 * manager. Setting IsActive shows or hides the chest and, when true, plays its activation
 * animation. EnableChest switches between the static and dimmed looks, and SetChestPrize writes a
 * shortened prize value. All animations go through one activator.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Managers;
using Monosyne.Content;
using Monosyne.Ext;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    class Slot179Chest
    {
        public int ChestId { get; }
        public int BetId { get; }
        public double Bet { get; }

        private readonly AbstractIntervalAction _activateAction;
        private readonly AbstractIntervalAction _dimmedAction;
        private readonly AbstractIntervalAction _resetAction;

        /// <summary>
        /// The activator holds one action at a time, so each call assigns its animation just before
        /// Start.
        /// </summary>
        private readonly ActionActivator _actionActivator;

        private readonly ControlNode _chestScene;
        private readonly BitmapTextNode _prizeText;

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Hidden is updated before activation, so setting false only hides the chest and
                // plays nothing.
                _chestScene.Hidden = !value;
                if (value)
                {
                    ActivateChest();
                }
            }
        }

        public Slot179Chest(int chestId, int betId, ControlNode chestHolder, GameFeatureManager betManager)
        {
            ChestId = chestId;
            BetId = betId;
            Bet = betManager.GetBetValue(betId);

            // The activation animation is on the holder, not on the chest node, and both names
            // come from the id. For example, chest 2 uses progressive_chest_2 and the node
            // chest_2.
            _activateAction = chestHolder.GetAnimation($"progressive_chest_{chestId}");
            _chestScene = chestHolder.FindById<ControlNode>($"chest_{chestId}");
            _prizeText = _chestScene.FindById<BitmapTextNode>("progress_txt");
            
            _dimmedAction = _chestScene.GetAnimation("dimmed");
            _resetAction = _chestScene.GetAnimation("static");
            
            _actionActivator = new ActionActivator(chestHolder.Game.FramePulse);
        }

        private void ActivateChest()
        {
            _actionActivator.Action = _activateAction;
            _actionActivator.Start();
        }

        public void SetChestPrize(int prize)
        {
            _prizeText.TextRenderer.Text = prize.ToShortenedString(3, 2, "#.#");
        }

        public void EnableChest(bool enabled)
        {
            _actionActivator.Action = enabled ? _resetAction : _dimmedAction;
            _actionActivator.Start();
        }
    }
}
