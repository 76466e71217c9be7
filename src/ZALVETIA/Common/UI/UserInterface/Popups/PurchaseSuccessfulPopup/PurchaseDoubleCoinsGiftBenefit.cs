/*
 * Shows a timed double-coins gift in the purchase-success popup. Besides the shared size states
 * and container extraction, it has an amount text and a time-unit state machine on the time node.
 * PostInitialize first picks the unit state and then writes the matching number, both taken from
 * the same TimeSpan. All nodes come from InitializeComponents and are null before it runs. Both
 * amountTxt and time sit inside ContainerSize, so they move with it when it is extracted.
 */
using System;
using System.Globalization;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/itemPurchaseDoubleCoinsGift.object")]
    public class PurchaseDoubleCoinsGiftBenefit : UiControl, IPurchaseBenefit
    {
        public PurchaseDoubleCoinsGiftBenefit(AbstractNode node) : base(node)
        {
        }

        public void PostInitialize(TimeSpan time)
        {
            // TotalHours is fractional, so any positive duration takes the hours branch: 2 hours
            // gives "2" and 90 minutes gives "1.5". A zero or negative TimeSpan falls through to
            // the minutes branch.
            if (time.TotalHours > 0)
            {
                Time_Hours();
                // InvariantCulture keeps a dot as the decimal separator whatever the device
                // culture, so 1.5 hours is written as "1.5".
                _amountTxt.TextRenderer.Text = time.TotalHours.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                Time_Minutes();
                _amountTxt.TextRenderer.Text = time.TotalMinutes.ToString(CultureInfo.InvariantCulture);
            }
        }

        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);
            return _containerSize;
        }

        #region States machine events

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        /// <summary>
        /// Unit events go to the state machine of the time node, which is separate from
        /// sizeStatesContainer.
        /// </summary>
        public void Time_Hours()
        {
            _time.StateMachine.SendEvent(States.Hours);
        }

        public void Time_Minutes()
        {
            _time.StateMachine.SendEvent(States.Minutes);
        }

        #endregion States machine events

        #region protected Nodes

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected BitmapTextNode _amountTxt;
        protected ControlNode _time;

        #endregion protected Nodes

        #region protected override methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _amountTxt = _containerSize.FindById<BitmapTextNode>("amountTxt");
            _time = _containerSize.FindById<ControlNode>("time");
            base.InitializeComponents();
        }

        #endregion protected override methods

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            /// <summary>
            /// These are the unit event names for the time node, and they have to match its states
            /// in the scene resource.
            /// </summary>
            public const string Hours = "hours";
            public const string Minutes = "minutes";
        }
    }
}
