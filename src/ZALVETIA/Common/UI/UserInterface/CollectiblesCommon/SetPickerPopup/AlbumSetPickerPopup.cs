/*
 * Runs a standalone set-choosing popup built from setPickerPopup.object. It finds the select
 * button and the set placeholder inside groupBox, and exposes the placeholder for callers to fill.
 * A click on the button is raised as SelectButtonClicked. The button's look is switched by sending
 * "up" or "dis" events to its state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPickerPopup
{
    [DynamicSceneResource("{CalroVio}/SetPicker/setPickerPopup.object")]
    public class AlbumSetPickerPopup : PopupV3Layout<Monosyne.Unit>
    {
        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }

        public LinearLayoutGroupNode SetPlaceHolder => _setPlaceholder;

        public event Action SelectButtonClicked;

        protected ButtonNode _selectBtn;
        protected RenderStatesNode _groupBox;
        protected LinearLayoutGroupNode _setPlaceholder;

        public AlbumSetPickerPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // This subscription uses _selectBtn, so that field must already be assigned by
            // InitializeComponents when this line runs.
            _selectBtn.Clicked += () => { SelectButtonClicked?.Invoke(); };
        }

        public void SelectBtn_Up()
        {
            _selectBtn.StateMachine.SendEvent(States.Up);
        }

        public void SelectBtn_Dis()
        {
            _selectBtn.StateMachine.SendEvent(States.Dis);
        }

        protected override void InitializeComponents()
        {
            _selectBtn = _sceneObject.FindById<ButtonNode>("selectBtn");
            _groupBox = _sceneObject.FindById<RenderStatesNode>("groupBox");
            // Searched under groupBox rather than the whole scene, so the placeholder must be a
            // descendant of that node.
            _setPlaceholder = _groupBox.FindById<LinearLayoutGroupNode>("setPlaceholder");
            base.InitializeComponents();
        }
    }
}
