/*
 * Shows one scratch-card reward, either coins or a multiplier, by driving three state machines and
 * a text label. SetCoinsReward and SetMultiplierReward follow the same order: first they choose
 * the icon kind on the outer state machine, then a size on the matching inner one, then they write
 * the amount text. InitializeComponents finds the Coins and Multipliers nodes under
 * rewardIconStates, and the labels and the placeholder under those two. RewardMultiplierIcon
 * exposes that placeholder container to callers.
 */
using ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UI.UserInterface.ScratchCard
{
    /// <summary>
    /// The reward item control for scratch card.
    /// </summary>
    [NotUniquePerMoment(18)]
    [DynamicSceneResource("{Odysseus}/ScratchCard/rewardItem.object")]
    public class ScratchItemUiControl : UiControl
    {
        /// <summary>
        /// Outer state machine that switches between the coins and multipliers icons.
        /// </summary>
        protected ControlNode _rewardIconStates;

        /// <summary>
        /// Inner state machine with small, medium and big sizes for coins.
        /// </summary>
        protected ControlNode _coins;

        /// <summary>
        /// Inner state machine for multipliers, which receives only small or big.
        /// </summary>
        protected ControlNode _multipliers;

        protected MultilineBitmapTextNode _rewardAmountCoins;

        /// <summary>
        /// Container inside the multipliers node, exposed through RewardMultiplierIcon.
        /// </summary>
        protected ContainerNode _placeholder;

        protected BitmapTextNode _rewardAmountMultipliers;

        public static class States
        {

            public const string Coins = "coins";

            public const string Multipliers = "multipliers";

            public const string Small = "small";

            public const string Medium = "medium";

            public const string Big = "big";
        }

        public ContainerNode RewardMultiplierIcon => _placeholder;

        /// <summary>
        /// Write-only: setting it only rewrites the coins label, and no value is stored.
        /// </summary>
        private long Coins
        {
            set
            {
                _rewardAmountCoins.TextRenderer.Text = value.ToShortenedString(3);
            }
        }

        private long Multipliers
        {
            set
            {
                // Plain ToString with no grouping, so 5 shows as "5".
                _rewardAmountMultipliers.TextRenderer.Text = value.ToString();
            }
        }

        /// <inheritdoc />
        public ScratchItemUiControl(AbstractNode rootNode) 
            : base(rootNode)
        {
        }

        /// <summary>
        /// Sets the coins reward on this control.
        /// </summary>
        /// <param name="rewardSize">The rewardSize of coins.</param>
        /// <param name="reward">The reward value.</param>
        public void SetCoinsReward(ScratchItemRewardSize rewardSize, long reward)
        {
            // The icon kind is chosen before the size, so the size event goes to the coins node
            // after it has been selected.
            RewardIconStates_Coins();
            SetCoinsRewardSize(rewardSize);
            Coins = reward;
        }

        /// <summary>
        /// Sets the multiplier reward on this control.
        /// </summary>
        /// <param name="rewardSize">The rewardSize of multipliers.</param>
        /// <param name="reward">The reward value.</param>
        public void SetMultiplierReward(ScratchItemRewardSize rewardSize, long reward)
        {
            // Same order as the coins path, but aimed at the multipliers node and label.
            RewardIconStates_Multipliers();
            SetMultiplierRewardSize(rewardSize);
            Multipliers = reward;
        }

        /// <summary>
        /// There is no default case, so any value other than Small, Middle or Big sends no size
        /// event and the coins node keeps its previous size. Middle maps to the "medium" event.
        /// </summary>
        private void SetCoinsRewardSize(ScratchItemRewardSize rewardSize)
        {
            switch (rewardSize)
            {
                case ScratchItemRewardSize.Small:
                    Coins_Small();
                    break;
                case ScratchItemRewardSize.Middle:
                    Coins_Medium();
                    break;
                case ScratchItemRewardSize.Big:
                    Coins_Big();
                    break;
            }
        }

        private void SetMultiplierRewardSize(ScratchItemRewardSize rewardSize)
        {
            // Multipliers have two sizes, so Small and Middle both send "small". No default case,
            // so other values leave the size unchanged.
            switch (rewardSize)
            {
                case ScratchItemRewardSize.Small:
                case ScratchItemRewardSize.Middle:
                    Multipliers_Small();
                    break;
                case ScratchItemRewardSize.Big:
                    Multipliers_Big();
                    break;
            }
        }

        public void RewardIconStates_Coins()
        {
            // These public state methods send single events synchronously and can also be called
            // on their own, outside the two Set methods.
            _rewardIconStates.StateMachine.SendEvent("coins");
        }

        public void RewardIconStates_Multipliers()
        {
            _rewardIconStates.StateMachine.SendEvent("multipliers");
        }

        public void Coins_Small()
        {
            _coins.StateMachine.SendEvent("small");
        }
        
        public void Coins_Medium()
        {
            _coins.StateMachine.SendEvent("medium");
        }

        public void Coins_Big()
        {
            _coins.StateMachine.SendEvent("big");
        }

        public void Multipliers_Big()
        {
            _multipliers.StateMachine.SendEvent("big");
        }

        public void Multipliers_Small()
        {
            _multipliers.StateMachine.SendEvent("small");
        }

        protected override void InitializeComponents()
        {
            _rewardIconStates = _sceneObject.FindById<ControlNode>("rewardIconStates");
            // The node ids here are capitalized ("Coins", "Multipliers"), while the event names
            // use lowercase.
            _coins = _rewardIconStates.FindById<ControlNode>("Coins");
            _multipliers = _rewardIconStates.FindById<ControlNode>("Multipliers");
            _rewardAmountCoins = _coins.FindById<MultilineBitmapTextNode>("rewardAmountCoins");
            _placeholder = _multipliers.FindById<ContainerNode>("placeholder");
            _rewardAmountMultipliers = _multipliers.FindById<BitmapTextNode>("rewardAmountMultipliers");
            // base.InitializeComponents runs only after all six fields are assigned.
            base.InitializeComponents();
        }
    }
}
