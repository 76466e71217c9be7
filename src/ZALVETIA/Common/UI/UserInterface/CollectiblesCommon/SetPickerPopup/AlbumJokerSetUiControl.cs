/*
 * Shows one set as an entry in the picker, loaded from a scene resource whose path has a value
 * substituted into {0}. It displays a collected/total counter and a checkbox, and raises Clicked
 * with its set id when that checkbox is clicked. InitializeComponents finds the nodes before base
 * initialization, and SetCurrentSetId both stores the id and wires the click.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPickerPopup
{
    [DynamicSceneResource("{CalroVio}/SetPicker/set_{0}.object")]
    [NotUniquePerMoment(3)]
    public class AlbumJokerSetUiControl : LayoutElementUiControl
    {
        public event Action<int> Clicked;

        public int SetId { get; private set; }

        public bool IsChecked => _checkbox.Checked;

        public static class States
        {
            public const string Up = "up";
        }

        protected ControlNode _animStates;
        protected BitmapTextNode _itemsCounter;
        protected CheckBoxNode _checkbox;

        public AlbumJokerSetUiControl(BoundsLayoutElementNode rootNode) : base(rootNode) { }

        public void SetTotalItemsCount(int collectedCardCount, int allCardsCount)
        {
            // For example, 4 collected out of 12 shows "4/12".
            _itemsCounter.TextRenderer.Text = $"{collectedCardCount}/{allCardsCount}";
        }

        public void ChangeState(bool state)
        {
            // Sets Checked directly from code; this class does not call OnCheckBoxClicked here.
            _checkbox.Checked = state;
        }

        public void SetCurrentSetId(int setId)
        {
            SetId = setId;
            // Each call adds another handler that captures its own setId, and earlier handlers
            // stay attached. A second call therefore makes one click raise Clicked once per call.
            _checkbox.Clicked += () => { OnCheckBoxClicked(setId); };
        }

        private void OnCheckBoxClicked(int setId)
        {
            Clicked?.Invoke(setId);
        }

        public void Checkbox_Up()
        {
            _checkbox.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            // The counter and checkbox are searched only under animStates, so both must be nested
            // in that node.
            _animStates = _sceneObject.FindById<ControlNode>("animStates");

            _itemsCounter = _animStates.FindById<BitmapTextNode>("itemsCounter");
            _checkbox = _animStates.FindById<CheckBoxNode>("checkbox");

            base.InitializeComponents();
        }
    }
}
