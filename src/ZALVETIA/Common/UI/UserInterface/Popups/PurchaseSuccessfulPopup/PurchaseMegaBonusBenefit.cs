/*
 * Wraps the mega-bonus reward scene object, which shows a duration in either hours or minutes.
 * PostInitialize picks the unit from the TimeSpan. It then switches the time control's state
 * machine to the matching label and writes the number into amountTxt. The size methods drive a
 * separate state machine on sizeStatesContainer. ExtractContainer detaches ContainerSize, which
 * holds both amountTxt and the time control, so both move with it.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Globalization;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/itemPurchaseMegaBonus.object")]
    public class PurchaseMegaBonusBenefit : UiControl, IPurchaseBenefit
    {
        
        protected ControlNode _sizeStatesContainer;

        protected ContainerNode _containerSize;

        protected BitmapTextNode _amountTxt;

        protected ControlNode _time;



        public PurchaseMegaBonusBenefit(AbstractNode node)
            : base(node)
        {
        }



        public void PostInitialize(TimeSpan time)
        {
            // Spans of one hour or more use hours: 90 minutes gives TotalHours 1.5 and the text
            // "1.5", while 45 minutes gives TotalMinutes 45 and "45". Zero and negative spans fall
            // into the minutes branch.
            if (time.TotalHours >= 1)
            {
                // The unit state is sent before the text is written, so the label and the number
                // change in the same call.
                Time_Hours();
                // TotalHours is a double, so fractions are kept. The invariant culture makes the
                // decimal separator a dot whatever the device locale.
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



        #region Size States

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("bigIcon");
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent("smallIcon");
        }

        #endregion



        #region Time States

        public void Time_Hours()
        {
            _time.StateMachine.SendEvent("hours");
        }

        public void Time_Minutes()
        {
            _time.StateMachine.SendEvent("minutes");
        }

        #endregion



        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _amountTxt = _containerSize.FindById<BitmapTextNode>("amountTxt");
            // The time control sits next to amountTxt under ContainerSize, and PostInitialize
            // needs it resolved before the first call.
            _time = _containerSize.FindById<ControlNode>("time");

            base.InitializeComponents();
        }

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            public const string Hours = "hours";
            public const string Minutes = "minutes";
        }
    }
}
