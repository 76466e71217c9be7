/*
 * A popup lists server or slot configurations in a scrollable table, filters them by typed text
 * and closes by returning the model marked as selected. SetData has to run before any tap or
 * search: it stores the caller's list, builds the table and creates each row through the factory
 * as a ServerSelectionItemUiControl, which mirrors one model's Text and IsSelected. Tapping a row
 * or editing the search text moves the IsSelected flag on the shared model objects, then refreshes
 * the table. OK, or a typed trailing newline, closes the popup with the first selected model in
 * the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.Model.Utils;
using Slots.Common.DeviceInfo;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Scene;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Popups.ServerSelection
{
//------------------------------------------------------------------------

	[SceneResource("Dev/Popups/Service/serverSelectionItem.object")]
	[NotUniquePerMoment(100)]
	public class ServerSelectionItemUiControl<T>: ScrollItemUiControl, IDataView<T> where T: ServerConfiguration
	{
	#region .Properties
		protected CheckBoxNode _checkboxItem;
		protected BitmapTextNode _textItem;

		string _id;
	#endregion .Properties

		public ServerSelectionItemUiControl(ContainerNode root)
			:base(root)
		{			    
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Keeps the scene's base checkbox id so that each SetData call builds the Id from it
			// rather than from the previous result. For example, base "CheckboxItem" and model
			// Text "Dev" give "CheckboxItem_Dev" every time, with no repeated suffixes.
			_id = _checkboxItem.Id;
		}

		public void SetData(T model)
		{
			_checkboxItem.Id = _id + "_" + model.Text;
			_checkboxItem.Checked = model.IsSelected;
			_textItem.TextRenderer.Text = model.Text;
		}

		public static class States
		{
			public const string Up = "up";
		}

		public void CheckboxItem_Up()
		{
			_checkboxItem.StateMachine.SendEvent(States.Up);
		}

		protected override void InitializeComponents()
		{
			_checkboxItem = _sceneObject.FindById<CheckBoxNode>("CheckboxItem");
			_textItem = _sceneObject.FindById<BitmapTextNode>("TextItem");
			base.InitializeComponents();
		}

	}

	//-------------------------------------------------------------------------

	[SceneResource("Dev/Popups/Service/serverSelectPopup.object")]
	public class ServerSelectorPopup<T>: PopupV3<T> where T: ServerConfiguration
	{
	#region .Properties

		readonly IUiControlFactory _uiControlFactory;
		readonly ILantavexDeviceInfo _deviceInfo;
		List<T>   _list;
		List<T>   _filteredList;

		TableNode    _scroll;
		string       _watermark;

		protected WidgetNode _selectPopup;
		protected ButtonNode _closeBtn;
		protected BitmapTextEditNode _searchEditTxt;
		protected ControlNode _placeForItem;
		protected ButtonNode _applyButton;
		protected ButtonNode _resetButton;
		protected BitmapTextNode _titleText;
		protected BitmapTextNode _applyButtonBtnName;
		protected BitmapTextNode _resetButtonBtnName;
	#endregion .Properties

		public ServerSelectorPopup(
			ContainerNode root,
			IUiControlFactory uiControlFactory,
			ILantavexDeviceInfo deviceInfo
		) : base(root)
		{
			_uiControlFactory = uiControlFactory;
			_deviceInfo = deviceInfo;
		}


		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The close button starts hidden, and only WithCloseButton shows it.
			_closeBtn.Hidden = true;
			_applyButton.Clicked += OkBtnOnClicked;
			_applyButtonBtnName.TextRenderer.Text = "OK";
			_searchEditTxt.TextLineRenderer.TextChanged +=  OnSearchTextChanged;
			_searchEditTxt.TouchEvent += OnSearchTouch;
			// Saves the scene's watermark, because OnSearchTouch clears it and OnNavigateBack puts
			// it back.
			_watermark = _searchEditTxt.TextLineRenderer.Watermark;
			_searchEditTxt.SoftInputType = Monosyne.Input.SoftInputType.NumbersOnly;

			// Exact string match, so the soft input opens at start only on these two OS names.
			if (_deviceInfo.OsName == "Windows Desktop" || _deviceInfo.OsName == "Mac OS" )
			{
				_searchEditTxt.ShowSoftInput();
			}
		}

		public void WithCloseButton()
		{
			_closeBtn.Hidden = false;
		}

		public void SetTitle(string text)
		{
			_titleText.TextLineRenderer.Text = text;
		}

		public override bool OnNavigateBack()
		{
			// Back navigation clears the search, restores the watermark and hides the keyboard.
			_searchEditTxt.TextLineRenderer.Text = "";
			_searchEditTxt.TextLineRenderer.Watermark = _watermark;
			Game.Platform.SoftInput.Hide();
			return true;
		}

		private void OkBtnOnClicked()
		{
			CloseWithResult();
		}

		public void SetData(List<T> list)
		{
			_list = list;

			// The copy is a new list, but its items are the caller's objects, so flag changes show
			// up in the caller's list.
			_filteredList = _list.ToList();
			if (_filteredList.Count > 0) {
				// Only the first item is set here, and the other flags are left as passed in. If a
				// later item also arrives selected, CloseWithResult still returns the earliest
				// selected one.
				_filteredList[0].IsSelected = true;
			}

			// The rows are bound to _filteredList with a page size of PAGE, and each new row comes
			// from CreateSceneItem.
			_scroll = UIUtils.CreateAndBindTable<T, ServerSelectionItemUiControl<T>>(
				Game, _placeForItem.BoundingRect, _filteredList, PAGE, CreateSceneItem
			);
			_scroll.IndexTouchUp += ScrollOnIndexTapped;
			_placeForItem.AddChild(_scroll);
		}

		ServerSelectionItemUiControl<T> CreateSceneItem()
		{
			return _uiControlFactory.CreateAndInitialize<ServerSelectionItemUiControl<T>>();
		}

		void ScrollOnIndexTapped(Monosyne.MVC.Index index)
		{
			int i = index.Row;

			// A row index past the filtered list is ignored.
			if (i >= _filteredList.Count) return;

			// Clears only the visible (filtered) items, and items hidden by the filter keep their
			// flags. CloseWithResult searches only the filtered list, so those hidden flags don't
			// affect the result.
			foreach (var cModel in _filteredList) {
				cModel.IsSelected = false;
			}
			_filteredList[i].IsSelected = true;

			// Refreshes the table model so that the rows show the moved checkmark.
			_scroll.DataModel.Invalidate(0);
			Game.Platform.SoftInput.Hide();
		}

		private void OnSearchTouch(WidgetNode arg1, Monosyne.Events.AbstractTouchEvent arg2)
		{
			_searchEditTxt.TextLineRenderer.Watermark = "";
		}

		private void OnSearchTextChanged(string obj)
		{
			// A trailing newline works as submit: the popup closes with the current selection, and
			// the list is not filtered again.
			if (obj.EndsWith("\n")) {
				CloseWithResult();
				return;
			}
			
			if ( string.IsNullOrEmpty(_searchEditTxt.TextLineRenderer.Text) ) {
				_filteredList = _list.ToList();
			} else {
				// Case-insensitive substring match against the editor's current text. For example,
				// "eu" matches "Prod-EU" because both sides are compared as "EU".
				_filteredList = _list
					.Where(x => x.Text.ToUpperInvariant().Contains(_searchEditTxt.TextLineRenderer.Text.ToUpperInvariant()))
					.ToList();
			}

			foreach (var cModel in _filteredList) {
				cModel.IsSelected = false;
			}

			// After each filter change the first match becomes the selection, and an empty result
			// leaves nothing selected.
			if (_filteredList.Count > 0) {
				_filteredList[0].IsSelected = true;
			}

			// The filtered list is a new object, so the table gets a new wrapping model instead of
			// an Invalidate call.
			_scroll.DataModel = new WrapSimpleListModel<T>(_filteredList, PAGE);
		}

		private void CloseWithResult()
		{
			// With an empty filter result nothing is selected. In that case the search text is
			// cleared and the popup stays open.
			var result = _filteredList.FirstOrDefault(x => x.IsSelected);
			if (result == null) {
				_searchEditTxt.TextLineRenderer.Text = "";
				return;
			}
			Close(result);
		}

		/// <summary>
		/// Event names sent to the state machines of the scene nodes by the forwarding methods
		/// below.
		/// </summary>
		public static class States
		{
			public const string OneBtn = "oneBtn";
			public const string TwoBtns = "twoBtns";
			public const string Up = "up";
			public const string Dis = "dis";
		}

		public void SelectPopup_OneBtn()
		{
			_selectPopup.StateMachine.SendEvent(States.OneBtn);
		}

		public void SelectPopup_TwoBtns()
		{
			_selectPopup.StateMachine.SendEvent(States.TwoBtns);
		}

		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(States.Up);
		}

		public void ApplyButton_Up()
		{
			_applyButton.StateMachine.SendEvent(States.Up);
		}

		public void ApplyButton_Dis()
		{
			_applyButton.StateMachine.SendEvent(States.Dis);
		}

		public void ResetButton_Up()
		{
			_resetButton.StateMachine.SendEvent(States.Up);
		}

		public void ResetButton_Dis()
		{
			_resetButton.StateMachine.SendEvent(States.Dis);
		}

		/// <summary>
		/// One page size, used both when the table is first built and when the model is rebuilt
		/// after filtering.
		/// </summary>
		const int PAGE = 1;

		protected override void InitializeComponents()
		{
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

	//-----------------------------------------------------------------------------------

	public class ServerSelectorPopup: ServerSelectorPopup<ServerConfiguration>
	{
		/// <summary>
		/// Closes the generic popup over ServerConfiguration.
		/// </summary>
		public ServerSelectorPopup(
			ContainerNode root,
			IUiControlFactory uiControlFactory,
			ILantavexDeviceInfo deviceInfo
		) : base(root, uiControlFactory, deviceInfo)
		{
		}
	}

	//-----------------------------------------------------------------------------------

	public class SlotSelectorPopup: ServerSelectorPopup<SlotConfiguration>
	{
		/// <summary>
		/// The same popup for SlotConfiguration, which the generic constraint requires to derive
		/// from ServerConfiguration.
		/// </summary>
		public SlotSelectorPopup(
			ContainerNode root,
			IUiControlFactory uiControlFactory,
			ILantavexDeviceInfo deviceInfo
		) : base(root, uiControlFactory, deviceInfo)
		{
		}
	}
}
