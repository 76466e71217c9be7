/*
 * A service popup for editing a user's level and balance. FillContent records the starting values
 * in a UserInfoModel and shows them in two editable fields. Apply parses the fields into the
 * model, raises NeedApplyChanges with it and closes the popup with true. UserInfoModel keeps the
 * starting values, so receivers can tell which of the two actually changed.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ServiceFeatureChecker
{
    [SceneResource("Dev/Popups/Service/userInfoPopup.object")]
    public class ServiceUserInfoPopup : PopupV3<bool>
    {
        public static class States
        {
            public const string Up = "up";

            public const string Dis = "dis";
        }

        #region mocked nodes

        protected WidgetNode _userInfoPopup;

        protected ButtonNode _closeBtn;

        protected BitmapTextEditNode _levelTxt;

        protected BitmapTextEditNode _balanceTxt;

        protected ButtonNode _applyButton;

        protected BitmapTextNode _btnName;

        #endregion

        private UserInfoModel _userInfoModel;

        public event Action<UserInfoModel> NeedApplyChanges; 
        
        public ServiceUserInfoPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Must be called before the apply button is used, since the click handler is attached here
        /// and reads the model created here.
        /// </summary>
        public void FillContent(int currentLevel, long currentCoins)
        {
            _userInfoModel = new UserInfoModel(currentLevel, currentCoins);
            
            _levelTxt.TextLineRenderer.Text = currentLevel.ToString();
            _balanceTxt.TextLineRenderer.Text = currentCoins.ToString();
            _applyButton.Clicked += OnApplyButtonOnClicked;
        }

        private void OnApplyButtonOnClicked()
        {
            long newBalance;
            // Text that does not parse as a long leaves NewBalance at its previous value, so "abc"
            // in the balance field counts as no balance change.
            if (long.TryParse(_balanceTxt.TextLineRenderer.Text, out newBalance))
            {
                _userInfoModel.NewBalance = newBalance;
            }

            int newLevel;
            // The level is handled the same way but parsed as an int: "12" with a starting level
            // of 10 sets NewLevel to 12, and LevelChanged becomes true.
            if (int.TryParse(_levelTxt.TextLineRenderer.Text, out newLevel))
            {
                _userInfoModel.NewLevel = newLevel;
            }
            
            NeedApplyChanges?.Invoke(_userInfoModel);
            
            Close(true);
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

        protected override void InitializeComponents()
        {
            _userInfoPopup = _sceneObject.FindById<WidgetNode>("userInfoPopup");
            _closeBtn = _userInfoPopup.FindById<ButtonNode>("CloseBtn");
            _levelTxt = _userInfoPopup.FindById<BitmapTextEditNode>("levelTxt");
            _balanceTxt = _userInfoPopup.FindById<BitmapTextEditNode>("balanceTxt");
            _applyButton = _userInfoPopup.FindById<ButtonNode>("ApplyButton");
            _btnName = _applyButton.FindById<BitmapTextNode>("BtnName");

            base.InitializeComponents();
        }
    }

    public class UserInfoModel
    {
        private readonly int _initialLevel;

        private readonly long _initialCoins;
        
        public bool LevelChanged => _initialLevel != NewLevel;

        public bool BalanceChanged => _initialCoins != NewBalance;

        public long NewBalance { get; set; }

        public int NewLevel { get; set; }

        public UserInfoModel(int initialLevel, long initialCoins)
        {
            // The new values start equal to the initial ones, so both Changed flags are false
            // until a differing value is assigned.
            NewLevel = _initialLevel = initialLevel;
            NewBalance = _initialCoins = initialCoins;
        }
    }
}
