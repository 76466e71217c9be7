/*
 * Shows a purchased XP multiplier benefit together with its duration. InitializeComponents finds
 * the size-state container, its ContainerSize child, and the amount and time nodes inside it.
 * PostInitialize selects the multiplier state on ContainerSize, then SetTime chooses hours or
 * minutes for the time node and writes the matching number. Every visual change is an event from
 * States sent to a node's state machine. ExtractContainer detaches ContainerSize for the caller.
 */
using System;
using System.Globalization;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/itemPurchaseXpMultiplier.object")]
    public class PurchaseXpMultiplierBenefit :
        UiControl,
        IPurchaseBenefit
    {
        public PurchaseXpMultiplierBenefit(AbstractNode node)
            : base(node)
        {
        }

        protected ControlNode _sizeStatesContainer;
        /// <summary>
        /// Typed ControlNode, unlike in the other benefits, because the multiplier states are sent
        /// to its own state machine.
        /// </summary>
        protected ControlNode _containerSize;

        protected BitmapTextNode _amountTxt;
        protected ControlNode _time;

        public static class States
        {
            public const string BigIcon = "bigIcon";

            public const string SmallIcon = "smallIcon";

            public const string DoubleXp = "doubleXp";

            public const string TripleXp = "tripleXp";

            public const string QuadXp = "quadXp";

            public const string Hours = "hours";

            public const string Minutes = "minutes";
        }

        public void PostInitialize(int multiplier, TimeSpan time)
        {
            // Only 2, 3 and 4 have states. Any other multiplier sends no event and leaves
            // ContainerSize in whatever state it already had.
            switch (multiplier)
            {
                case 2:
                    ContainerSize_DoubleXp();
                    break;
                case 3:
                    ContainerSize_TripleXp();
                    break;
                case 4:
                    ContainerSize_QuadXp();
                    break;
            }

            // The time is set for every multiplier, including ones that matched no case.
            SetTime(time);
        }

        private void SetTime(TimeSpan time)
        {
            // One hour or more is shown in hours, anything shorter in minutes. 90 minutes gives
            // the hours state and "1.5", 45 minutes gives minutes and "45", and zero gives minutes
            // and "0". Invariant culture keeps "." as the decimal separator on every device
            // locale.
            if (time.TotalHours >= 1)
            {
                Time_Hours();
                _amountTxt.TextRenderer.Text = 
                    time.TotalHours.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                Time_Minutes();
                _amountTxt.TextRenderer.Text =
                    time.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            }
        }

        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);

            return _containerSize;
        }

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        public void ContainerSize_DoubleXp()
        {
            _containerSize.StateMachine.SendEvent(States.DoubleXp);
        }

        public void ContainerSize_TripleXp()
        {
            _containerSize.StateMachine.SendEvent(States.TripleXp);
        }

        public void ContainerSize_QuadXp()
        {
            _containerSize.StateMachine.SendEvent(States.QuadXp);
        }

        public void Time_Hours()
        {
            _time.StateMachine.SendEvent(States.Hours);
        }

        public void Time_Minutes()
        {
            _time.StateMachine.SendEvent(States.Minutes);
        }

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ControlNode>("ContainerSize");

            // Both nodes are searched under ContainerSize, so it has to be found first.
            _amountTxt = _containerSize.FindById<BitmapTextNode>("amountTxt");
            _time = _containerSize.FindById<ControlNode>("time");

            base.InitializeComponents();
        }
    }
}
