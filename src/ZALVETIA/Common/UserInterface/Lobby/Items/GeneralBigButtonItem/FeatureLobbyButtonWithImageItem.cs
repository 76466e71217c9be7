using ZALVETIA.Common.UI.Model.Jackpot;
using ZALVETIA.Common.UI.UserInterface.Lobby.FeatureButtonItems;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using ZALVETIA.Common.UserInterface.GameIconFactory.OverlayController;
using Monosyne.Events;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;
using Monosyne.Ext;
using Monosyne;
using Monosyne.Scene.V3.Events;
using FeatureButtonModel = ZALVETIA.Common.UserInterface.Lobby.FeatureButtonItems.FeatureButtonModel;

namespace ZALVETIA.Common.UserInterface.Lobby.Items.GeneralBigButtonItem
{
    /// <summary>
    /// A UiControl for the game icon of type "ticket"
    /// </summary>
    [NotUniquePerMoment(15)]
#if ASIN
    [XScene("Lobby/GeneralBigIcon/iconTallTemplate@V.object", SceneAspect.V16x9)]
#else
    [SceneResource("Lobby/GeneralBigIcon/iconTallTemplate.object", SceneAspect.H16x9)]
#endif
    public class FeatureLobbyButtonWithImageItem : UiControl, IOverlayHolder, IDynamicIcon
    {
        private const string ProgressBarId = "progress";
        
        private CancellationTokenSource _initializationToken;

        private BigIconModel _model;

        protected ControlNode _iconTall;
        protected ButtonNode _iconTallButton;
        protected ControlNode _challengePlaceholder;
        protected ControlNode _jackpotMissionPlaceholder;
        protected ControlNode _maintenancePlaceholder;
        protected ControlNode _lockTitlePlaceholder;
        protected ControlNode _lockSmallPlaceholder;
        protected ControlNode _openToAllPlaceholder;
        protected ControlNode _downloadIconPlaceholder;
        protected ControlNode _slotInProressPlaceholder;
        protected ControlNode _payToUnlockPlaceholder;
        protected ControlNode _newPlaceholder;
        protected ControlNode _comingsoonPlaceholder;
        protected ControlNode _comingsoonBottomPlaceholder;
        protected ControlNode _premiumPlaceholder;
        protected ControlNode _jackpotPlaceholder;
        protected ControlNode _puzzlePlaceholder;
        protected ControlNode _customStampPlaceholder;
        protected ControlNode _featuredPlaceholder;
        protected ControlNode _elitePlaceholder;
        protected ControlNode _tornemexShowState;
        protected ControlNode _craftHolderState;

        protected ControlNode _superWinPlaceholder;
        protected ControlNode _comingSoonStates;
        protected ContainerNode _calroVioHolder;
        protected ContainerNode _craftHolder;
        protected ControlNode _iconStates;
        protected ContainerNode _loadingGameHolder;

        public ContainerNode Node { get { return this; } }

        public ButtonNode Button => _iconTallButton;

        public ContainerNode BackgroundHolder => _loadingGameHolder;

        private Dictionary<IconOverlay,ContainerNode> _overlayPlaceholders = new Dictionary<IconOverlay, ContainerNode>();

        public static class States
        {
            public const string NoSoundHover    = "noSoundHover";
            public const string YesSoundHover   = "yesSoundHover";
            public const string Up              = "up";

            public const string DefaultStates   = "defaultStates";
            public const string Comingsoon      = "comingsoon";

            public const string Default         = "default";
            public const string Icon            = "icon";

            public const string Inline          = "inline";
        }

        public FeatureLobbyButtonWithImageItem(ContainerNode root) : base(root) {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _sceneObject.BoundingRect = new Rectangle(_iconStates.BoundingRect.Size());
            _iconTallButton.Clicked += OnIconClick;
            _iconTallButton.TouchEvent += OnTouchEvent;

            _overlayPlaceholders[IconOverlay.Challenge] = _challengePlaceholder;
            _overlayPlaceholders[IconOverlay.LockTitle] = _lockTitlePlaceholder;
            _overlayPlaceholders[IconOverlay.Lock] = _lockSmallPlaceholder;
            _overlayPlaceholders[IconOverlay.PayToUnlock] = _payToUnlockPlaceholder;
            _overlayPlaceholders[IconOverlay.New] = _newPlaceholder;
            _overlayPlaceholders[IconOverlay.Comingsoon] = _comingsoonPlaceholder;
            _overlayPlaceholders[IconOverlay.DownloadIcon] = _downloadIconPlaceholder;
            _overlayPlaceholders[IconOverlay.Featured] = _featuredPlaceholder;
            _overlayPlaceholders[IconOverlay.Loading] = _slotInProressPlaceholder;
            _overlayPlaceholders[IconOverlay.Premium] = _premiumPlaceholder;
            _overlayPlaceholders[IconOverlay.Maintenance] = _maintenancePlaceholder;
            _overlayPlaceholders[IconOverlay.Jackpot] = _jackpotPlaceholder;
            _overlayPlaceholders[IconOverlay.Puzzle] = _puzzlePlaceholder;
            _overlayPlaceholders[IconOverlay.JackpotMission] = _jackpotMissionPlaceholder;
            _overlayPlaceholders[IconOverlay.EliteIcon] = _elitePlaceholder;

            _overlayPlaceholders[IconOverlay.Phoenix] = _calroVioHolder;
            _overlayPlaceholders[IconOverlay.Gryphix] = _calroVioHolder;
            _overlayPlaceholders[IconOverlay.Centaur] = _calroVioHolder;
            _overlayPlaceholders[IconOverlay.Pegasus] = _calroVioHolder;
            _overlayPlaceholders[IconOverlay.CustomStamp] = _customStampPlaceholder;

            _overlayPlaceholders[IconOverlay.Crafting] = _craftHolder;
            _overlayPlaceholders[IconOverlay.OpenToAll] = _openToAllPlaceholder;
            _overlayPlaceholders[IconOverlay.OpenToAllAndNew] = _newPlaceholder;
            _overlayPlaceholders[IconOverlay.SuperWin] = _superWinPlaceholder;

#if DEV
            AddSlotIdHolder();
#endif
        }

        [Conditional("DEV_BUILD")]
        private void AddSlotIdHolder()
        {
            var container = new ContainerNode(Game) { Id = "SlotIdContainer" };
            _iconTall.AddChild(container);

            _overlayPlaceholders[IconOverlay.SlotId] = container;
        }

        private void OnIconClick()
        {
            _model?.Machine.ClickAction(null, _model.Machine.MachineId, GameIconLocation.Page);
        }

        private void OnTouchEvent(WidgetNode node, AbstractTouchEvent touch)
        {
            if (touch is LongTouchEvent)
            {
                node.SendEvent(new CancelTouchEvent(touch.Touch));
                _model.Machine.LongClickAction(_model.Machine.MachineId, GameIconLocation.Page);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _initializationToken?.Cancel();
            }
            
            base.Dispose(disposing);
        }

        public void SetCompleteState()
        {
            
        }

        public void SetMaintenanceState()
        {
            
        }

        public void SetLockedState()
        {
            
        }

        public AbstractNode Container => _sceneObject;
        
        /// <summary>
        /// Callback for data to be given to the implementing UiControl
        /// </summary>
        /// <param name="model"> Model to be displayed </param>
        public async void SetData(BigIconModel model)
        {
            _initializationToken?.Cancel();
            _initializationToken = new CancellationTokenSource();

            ResetHolders();

            BackgroundHolder.RemoveAllChildren();
            if (_model != null)
            {
                _model.Machine.OverlayAdded -= OverlayAdded;
                _model.Machine.OverlayRemoved -= OverlayRemoved;
                _model.Machine.DownloadProgress -= DownloadProgress;
                _model.Machine.LockAnimationTrigger -= ShowLockAnimation;
                _model.Machine.PrizePoolUpdate -= PrizePoolUpdate;
                _model.Machine.Deinitialized -= OnModelDeinitialized;
            }
            
            _model = model;

            Id = $"Game{_model?.Machine.MachineId}";

            _model.Machine.OverlayAdded += OverlayAdded;
            _model.Machine.OverlayRemoved += OverlayRemoved;
            _model.Machine.DownloadProgress += DownloadProgress;
            _model.Machine.LockAnimationTrigger += ShowLockAnimation;
            _model.Machine.PrizePoolUpdate += PrizePoolUpdate;
            _model.Machine.Deinitialized += OnModelDeinitialized;
            
            try
            {
                await _model.OverlayController.AddOverlaysAsync(_model.Machine.MachineId, this,
                    _model.Machine.DynamicOverlays, false, _initializationToken.Token);
            }
            catch (OperationCanceledException)
            {
                // If task was cancelled - ignore
            }
        }

        private void OnModelDeinitialized()
        {
            _initializationToken?.Cancel();
        }

        /// <summary>
        /// Set icon node into icon holder
        /// </summary>
        /// <param name="icon"> Icon to be set </param>
        public void SetIcon(AbstractNode icon)
        {
            BackgroundHolder.SetSingleChild(icon);
            IconStates_Icon();
        }

        public bool IsFeatured => true;

        private async void OverlayAdded(IconOverlay overlay)
        {
            try
            {
                await _model.OverlayController.AddOverlayAsync(this, overlay, _initializationToken.Token);
            }
            catch (OperationCanceledException)
            {
                // If task was cancelled - ignore
            }
        }

        private void OverlayRemoved(IconOverlay overlay)
        {
            RemoveOverlay(overlay);
        }

        private async void ShowLockAnimation(string level)
        {
            try
            {
                await _model.OverlayController.ShowLockAnimationAsync(this, level, _initializationToken.Token);
            }
            catch (OperationCanceledException)
            {
                // If task was cancelled - ignore
            }
        }

        private void DownloadProgress(float value)
        {
            var progressBar = _overlayPlaceholders[IconOverlay.Loading].FindById<ProgressBarNode>(ProgressBarId);
            if (progressBar != null)
            {
                progressBar.Numeric.Value = value;
            }
        }

        private void PrizePoolUpdate(string prizePool)
        {
            var prizePoolIndicator = _overlayPlaceholders[IconOverlay.Jackpot].FindById<BitmapTextNode>("JackpotNum");
            if (prizePoolIndicator != null)
            {
                prizePoolIndicator.TextRenderer.Text = prizePool;
            }
        }
        
        /// <summary>
        /// Make machine icon golden
        /// </summary>
        public void MakeGolden()
        {
            ComingSoonStates_Comingsoon();
        }

        public void AddLockOverlay(string level, AbstractNode overlay)
        {
            _lockSmallPlaceholder.AddChild(overlay);
        }

        public void AddOverlay(IconOverlay type, AbstractNode overlay)
        {
            _overlayPlaceholders[type].AddChild(overlay);
        }

        public void RemoveOverlay(IconOverlay type)
        {
            _overlayPlaceholders[type].RemoveAllChildren();
        }

        public void ResetHolders()
        {
            IconStates_Default();

            ComingSoonStates_DefaultStates();

            foreach (var overlayHolder in _overlayPlaceholders)
            {
                overlayHolder.Value.RemoveAllChildren();
            }
        }

        public int SlotId => _model?.Machine.MachineId ?? 0;

        public void IconTallButton_NoSoundHover()
        {
            _iconTallButton.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void IconTallButton_YesSoundHover()
        {
            _iconTallButton.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void IconTallButton_Up()
        {
            _iconTallButton.StateMachine.SendEvent(States.Up);
        }

        public void ComingSoonStates_DefaultStates()
        {
            _comingSoonStates.StateMachine.SendEvent(States.DefaultStates);
        }

        public void ComingSoonStates_Comingsoon()
        {
            _comingSoonStates.StateMachine.SendEvent(States.Comingsoon);
        }

        public void IconStates_Default()
        {
            _iconStates.StateMachine.SendEvent(States.Default);
        }

        public void IconStates_Icon()
        {
            _iconStates.StateMachine.SendEvent(States.Icon);
        }

        public void TornemexShowState_Default()
        {
            _tornemexShowState.StateMachine.SendEvent(States.Default);
        }

        public void TornemexShowState_Inline()
        {
            _tornemexShowState.StateMachine.SendEvent(States.Inline);
        }

        public void CraftHolderState_Default()
        {
            _craftHolderState.StateMachine.SendEvent(States.Default);
        }

        public void CraftHolderState_Inline()
        {
            _craftHolderState.StateMachine.SendEvent(States.Inline);
        }
        
        protected override void InitializeComponents()
        {
            _iconTall = _sceneObject.FindById<ControlNode>("IconTall");

            _iconTallButton = _iconTall.FindById<ButtonNode>("IconTallButton");

            _challengePlaceholder = _iconTall.FindById<ControlNode>("ChallengePlaceholder");

            _jackpotMissionPlaceholder = _iconTall.FindById<ControlNode>("jackpotMissionPlaceholder");

            _maintenancePlaceholder = _iconTall.FindById<ControlNode>("MaintenancePlaceholder");

            _lockTitlePlaceholder = _iconTall.FindById<ControlNode>("LockTitlePlaceholder");

            _lockSmallPlaceholder = _iconTall.FindById<ControlNode>("LockSmallPlaceholder");

            _openToAllPlaceholder = _iconTall.FindById<ControlNode>("OpenToAllPlaceholder");

            _downloadIconPlaceholder = _iconTall.FindById<ControlNode>("DownloadIconPlaceholder");

            _slotInProressPlaceholder = _iconTall.FindById<ControlNode>("SlotInProressPlaceholder");

            _payToUnlockPlaceholder = _iconTall.FindById<ControlNode>("PayToUnlockPlaceholder");

            _newPlaceholder = _iconTall.FindById<ControlNode>("NewPlaceholder");

            _comingsoonPlaceholder = _iconTall.FindById<ControlNode>("ComingsoonPlaceholder");

            _comingsoonBottomPlaceholder = _iconTall.FindById<ControlNode>("ComingsoonBottomPlaceholder");

            _premiumPlaceholder = _iconTall.FindById<ControlNode>("PremiumPlaceholder");

            _jackpotPlaceholder = _iconTall.FindById<ControlNode>("JackpotPlaceholder");

            _puzzlePlaceholder = _iconTall.FindById<ControlNode>("PuzzlePlaceholder");

            _customStampPlaceholder = _iconTall.FindById<ControlNode>("customStampPlaceholder");

            _featuredPlaceholder = _iconTall.FindById<ControlNode>("FeaturedPlaceholder");

            _elitePlaceholder = _iconTall.FindById<ControlNode>("ElitePlaceholder");

            _tornemexShowState = _iconTall.FindById<ControlNode>("tornemexShowState");

            _craftHolderState = _iconTall.FindById<ControlNode>("CraftHolderState");

            _superWinPlaceholder = _iconTall.FindById<ControlNode>("SuperWinPlaceholder");

            _comingSoonStates = _iconTallButton.FindById<ControlNode>("comingSoonStates");

            _calroVioHolder = _tornemexShowState.FindById<ContainerNode>("CalroVioHolder");

            _craftHolder = _craftHolderState.FindById<ContainerNode>("CraftHolder");

            _iconStates = _comingSoonStates.FindById<ControlNode>("IconStates");

            _loadingGameHolder = _iconStates.FindById<ContainerNode>("loadingGameHolder");
            
            base.InitializeComponents();
        }
    }
}
