using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.BoostMode.Model;

namespace ZALVETIA.Common.UserInterface.BoostMode.Indicator
{
    /// <summary>
    /// The boost indicator in its sizes (default, middle, big, hook): shows and hides, and takes
    /// the look of the boost type. A size whose scene has no boost type states keeps the default
    /// hooks, which do nothing.
    /// </summary>
    public abstract class BoostIndicatorBaseUiControl : UiControl
    {
        protected BoostIndicatorBaseUiControl(AbstractNode root) : base(root)
        {
        }

        /// <summary>
        /// The text nodes the multiplier is written to; found by the subclass when it initializes.
        /// </summary>
        protected abstract IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection { get; }

        public abstract void Show();

        public abstract void Hide();

        public virtual void Transition()
        {
        }

        /// <summary>
        /// Boost gives the boosted look, UltraBoost the ultra boosted one; None leaves the look as
        /// it is.
        /// </summary>
        public void SetBoostModeState(BoostType boostType)
        {
            switch (boostType)
            {
                case BoostType.Boost:
                    BoostState();
                    break;
                case BoostType.UltraBoost:
                    UltraBoostState();
                    break;
            }
        }

        /// <summary>
        /// Writes the text to every multiplier text node.
        /// </summary>
        public void SetMultiplierText(string text)
        {
            foreach (var textNode in MultiplierTextCollection)
            {
                textNode.ChangeText(text);
            }
        }

        protected virtual void BoostState()
        {
        }

        protected virtual void UltraBoostState()
        {
        }
    }
}
