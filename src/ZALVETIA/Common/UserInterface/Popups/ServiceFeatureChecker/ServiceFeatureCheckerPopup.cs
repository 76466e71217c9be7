/*
 * Shows a popup that lists feature models in a one-column table. Tapping a row flips its active
 * flag, the search box narrows the rows by index or name, and reset undoes every pending flip.
 * _serviceFeatureModels holds all models and _filteredFeatureModels holds the visible subset. Both
 * lists share the same objects, so a flip made in a filtered view also shows in the full list.
 * Apply closes the popup with true. FillContent must run after initialization, because it builds
 * the table inside the placeholder node found then.
 */
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UI.UserInterface.Popups.ServiceFeatureChecker;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Models;

namespace ZALVETIA.Common.UserInterface.Popups.ServiceFeatureChecker
{
    [SceneResource("Dev/Popups/Service/serverSelectPopup.object")]
    public class ServiceFeatureCheckerPopup : PopupV3<bool>
    {
        public static class States
        {
            public const string OneBtn = "oneBtn";
            public const string TwoBtns = "twoBtns";
            public const string Up = "up";
            public const string Dis = "dis";
        }

        private TableNode _featureCheckerTable;

        protected WidgetNode _selectPopup;
        protected ButtonNode _closeBtn;
        protected BitmapTextEditNode _searchEditTxt;
        protected ControlNode _placeForItem;
        protected ButtonNode _applyButton;
        protected ButtonNode _resetButton;
        protected BitmapTextNode _titleText;
        protected BitmapTextNode _applyButtonBtnName;
        protected BitmapTextNode _resetButtonBtnName;

        /// <summary>
        /// Starts empty, so ResetButtonUpdate in OnInitialize finds no changes and disables reset
        /// before FillContent runs.
        /// </summary>
        private List<ServiceFeatureModel> _serviceFeatureModels = new List<ServiceFeatureModel>();
        /// <summary>
        /// Holds the rows the table shows; row indexes from table touches point into this list, not
        /// the full one.
        /// </summary>
        private List<ServiceFeatureModel> _filteredFeatureModels = new List<ServiceFeatureModel>();

        public ServiceFeatureCheckerPopup(ContainerNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _titleText.TextRenderer.Text = "Feature Checker";
            SelectPopup_TwoBtns();
            _applyButton.Clicked += () => { Close(true); };
            _resetButton.Clicked += OnResetButtonClicked;
            _searchEditTxt.TouchEvent += OnSearchTouch;
            _searchEditTxt.TextLineRenderer.TextChanged += OnSearchTextChanged;
            ResetButtonUpdate();
        }

        public void FillContent(List<ServiceFeatureModel> serviceFeatureModels, System.Func<ServiceFeatureCheckerItemUiControl> lineFactory)
        {
            // The caller's list is kept by reference, so flips change the caller's own model
            // objects. The filtered list is a separate copy, so searching never alters the full
            // list.
            _serviceFeatureModels = serviceFeatureModels;
            _filteredFeatureModels = _serviceFeatureModels.ToList();
            FeatureTableInitialize(lineFactory);
        }

        private void ResetButtonUpdate()
        {
            // IsChangedStatus marks models flipped an odd number of times, so reset is enabled
            // only while at least one flip is still pending.
            if (_serviceFeatureModels.Any(c => c.IsChangedStatus))
            {
                ResetButton_Up();
                _resetButton.Disabled = false;
            }
            else
            {
                ResetButton_Dis();
                _resetButton.Disabled = true;
            }
        }

        private void FeatureTableInitialize(System.Func<ServiceFeatureCheckerItemUiControl> lineFactory)
        {
            _featureCheckerTable = UIUtils.CreateAndBindTable(Game, _placeForItem.BoundingRect,
                _filteredFeatureModels, 1,lineFactory);
            _featureCheckerTable.DefaultColumnResizeMode = ResizeMode.MinRatio;
            _featureCheckerTable.IndexTouchUp += OnTableIndexTouchUp;
            _placeForItem.AddChild(_featureCheckerTable);
        }

        private void OnTableIndexTouchUp(Index index)
        {
            // The row number is the list index because the table has one column.
            var elem = _filteredFeatureModels[index.Row];
            // Both flags flip together. Tapping a row twice, for example, returns IsActive to
            // where it started and IsChangedStatus to false, which disables reset again.
            elem.IsChangedStatus = !elem.IsChangedStatus;
            elem.IsActive = !elem.IsActive;
            _featureCheckerTable.DataModel.Invalidate(0);
            ResetButtonUpdate();
        }

        private void OnSearchTouch(WidgetNode arg1, AbstractTouchEvent arg2)
        {
            // Clears the placeholder text on the first touch and then unsubscribes, so later
            // touches leave the watermark alone.
            _searchEditTxt.TextLineRenderer.Watermark = "";
            _searchEditTxt.TouchEvent -= OnSearchTouch;
        }

        private void OnSearchTextChanged(string obj)
        {
            // Reads the edit node's text rather than the event argument; empty text shows every
            // model again.
            if (string.IsNullOrEmpty(_searchEditTxt.TextLineRenderer.Text))
                _filteredFeatureModels = _serviceFeatureModels.ToList();
            else
            {
                // Both sides are upper-cased, so matching ignores case. Typing "ab" keeps a model
                // named "Tab", and typing "7" keeps indexes such as 7 or 17.
                var searchedText = _searchEditTxt.TextLineRenderer.Text.ToUpperInvariant();
               _filteredFeatureModels = _serviceFeatureModels.Where(x => x.Index.ToString().ToUpperInvariant()
                                                                         .Contains(searchedText) ||
                                                                         x.Name.ToUpperInvariant()
                                                                         .Contains(searchedText)).ToList();
            }
            // A new model is built on each change because WrapSimpleListModel copies its rows when
            // constructed.
            _featureCheckerTable.DataModel = new WrapSimpleListModel<ServiceFeatureModel>(_filteredFeatureModels, 1);
        }

        private void OnResetButtonClicked()
        {
            // Flipping IsActive back on each pending model restores the state it had before the
            // taps in this popup, and then the pending mark is cleared.
            foreach (var serviceFeatureModel in _serviceFeatureModels)
            {
                if (serviceFeatureModel.IsChangedStatus)
                {
                    serviceFeatureModel.IsChangedStatus = false;
                    serviceFeatureModel.IsActive = !serviceFeatureModel.IsActive;
                }
            }
            _featureCheckerTable.DataModel.Invalidate(0);
            ResetButtonUpdate();
        }

        public void SelectPopup_OneBtn()
        {
            _selectPopup.StateMachine.SendEvent("oneBtn");
        }

        public void SelectPopup_TwoBtns()
        {
            _selectPopup.StateMachine.SendEvent("twoBtns");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void ApplyButton_Up()
        {
            _applyButton.StateMachine.SendEvent("up");
        }

        public void ApplyButton_Dis()
        {
            _applyButton.StateMachine.SendEvent("dis");
        }
        public void ResetButton_Up()
        {
            _resetButton.StateMachine.SendEvent("up");
        }

        public void ResetButton_Dis()
        {
            _resetButton.StateMachine.SendEvent("dis");
        }

        protected override void InitializeComponents()
        {
            // Child lookups go through _selectPopup, so it is found first. Each button's BtnName
            // is searched inside that button because both labels share the same id.
            _selectPopup = _sceneObject.FindById<WidgetNode>("selectPopup");
            _closeBtn = _selectPopup.FindById<ButtonNode>("CloseBtn");
            _searchEditTxt = _selectPopup.FindById<BitmapTextEditNode>("SearchEditTxt");
            _placeForItem = _selectPopup.FindById<ControlNode>("PlaceForItem");
            _applyButton = _selectPopup.FindById<ButtonNode>("ApplyButton");
            _resetButton = _selectPopup.FindById<ButtonNode>("ResetButton");
            _titleText = _selectPopup.FindById<BitmapTextNode>("TitleText");
            _applyButtonBtnName = _applyButton.FindById<BitmapTextNode>("BtnName");
            _resetButtonBtnName = _resetButton.FindById<BitmapTextNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
