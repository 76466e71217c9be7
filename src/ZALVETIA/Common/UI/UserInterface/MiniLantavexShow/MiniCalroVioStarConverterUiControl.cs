/*
 * Binds a star-converter scene, loaded from its scene resource, to node fields and drives it by
 * sending string events to the state machines of those nodes. InitializeComponents finds each node
 * by id under a parent it found earlier. OnInitialize then groups the five per-pot nodes into
 * lists that can be read by index and wires the button clicks, so it depends on those fields
 * already being set. The album star converter interface members map onto the per-node event
 * helpers, and several of them have empty bodies here. The async show, hide and pot-state methods
 * check the current state before posting, so repeated calls do not restart an animation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.ProgressBar;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Collectibles;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MiniLantavexShow
{
    [SceneResource("CalroVioMini/StarConverter/scene.object")]
    public class MiniCalroVioStarConverterUiControl : UiControl,
        IAlbumStarConverterUiControl,
        IAlbumStarConverterProgressBarUiControl,
        IAlbumStarConverterProgressBarTooltipUiControl
    {
        /// <summary>
        /// SetCurrentPotValues fills {0} with TotalCount and {1} with Count. For example,
        /// TotalCount 8 and Count 3 give "Contains 8 items or more at least 3 will be".
        /// </summary>
        private const string CurrentChestInfoTemplate = "Contains {0} items or more at least {1} will be";

        /// <summary>
        /// Maps a pot count of 3, 4 or 5 to its position list and is built in OnInitialize.
        /// GetChestPointsPositions throws KeyNotFoundException for any other count.
        /// </summary>
        private IDictionary<int, List<float>> _chestPositionDictionary;
        /// <summary>
        /// Each list holds one fraction in 0..1 per pot, rising from left to right, plus a trailing
        /// 1f. So 3 pots give 4 values and 5 pots give 6.
        /// </summary>
        private readonly List<float> _chestPositions3 = new List<float> {0.095f, 0.525f, 0.96f, 1f};
        private readonly List<float> _chestPositions4 = new List<float> {0.081f, 0.383f, 0.668f, 0.96f, 1f};
        private readonly List<float> _chestPositions5 = new List<float> {0.07f, 0.28f, 0.5f, 0.72f, 0.93f, 1f};
        
        /// <summary>
        /// Price labels of pots 0 to 4 in index order, read by SetChestPointPrice. An index outside
        /// 0..4 throws ArgumentOutOfRangeException.
        /// </summary>
        private List<BitmapTextNode> _chestPrices;
        /// <summary>
        /// State-bearing nodes of pots 0 to 4 in index order, read by SetChestPointStateAsync. The
        /// same 0..4 index range applies.
        /// </summary>
        private List<ControlNode> _chestPointsHoldersWithStates;

        /// <summary>
        /// The node fields below are assigned in InitializeComponents by id lookup and stay null
        /// until it runs.
        /// </summary>
        protected ProjectionBoundsNode _sceneStarConverter;
        protected BoundsLayoutElementNode _starConverter;
        protected ControlNode _starConverterStates;
        protected ControlNode _starConverterContainer;
        protected ControlNode _animShowChest;
        protected ButtonNode _convertBtn;
        protected ContainerNode _titles;
        protected ControlNode _progressBar;
        protected ControlNode _progressBarFill;
        protected ControlNode _progressBarEmpty;
        protected ControlNode _pointsBox;
        protected ControlNode _minStarsTooltipStates;
        protected ControlNode _soundBg;
        protected ColorCorrectionNode _potsPh;
        protected ColorCorrectionNode _lineTxt;
        protected BitmapTextNode _numUp;
        protected ControlNode _flag;
        protected ProgressBarNode _starsProgress;
        protected RenderStatesNode _pot_0;
        protected RenderStatesNode _pot_1;
        protected RenderStatesNode _pot_2;
        protected RenderStatesNode _pot_3;
        protected RenderStatesNode _pot_4;
        protected ButtonNode _fakeButton;
        protected BitmapTextNode _minStarsTxt;
        protected ControlNode _stars;
        protected BitmapTextNode _txt;
        protected ControlNode _pot_0chestsStates;
        protected ControlNode _pot_1chestsStates;
        protected ControlNode _pot_2chestsStates;
        protected ControlNode _pot_3chestsStates;
        protected ControlNode _pot_4chestsStates;
        protected BitmapTextNode _pot_0chestsStatesstarsPrice;
        protected BitmapTextNode _pot_1chestsStatesstarsPrice;
        protected BitmapTextNode _pot_2chestsStatesstarsPrice;
        protected BitmapTextNode _pot_3chestsStatesstarsPrice;
        protected BitmapTextNode _pot_4chestsStatesstarsPrice;
        protected ContainerNode _pot_0chestsStateschestIconHolder;
        protected ContainerNode _pot_1chestsStateschestIconHolder;
        protected ContainerNode _pot_2chestsStateschestIconHolder;
        protected ContainerNode _pot_3chestsStateschestIconHolder;
        protected ContainerNode _pot_4chestsStateschestIconHolder;
        public MiniCalroVioStarConverterUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        /// <summary>
        /// The potsPh node is a child of animShowChest, which MainChestHolderAnimShowAsync and
        /// MainChestHolderAnimHideAsync drive.
        /// </summary>
        public ContainerNode MainChestHolder => _potsPh;

        public void StarConverterAnimation() => StarConverterContainer_Anim();
        public void ShowMinStarsTooltip() => MinStarsTooltipStates_ShowTooltip();
        
        /// <summary>
        /// Sends "on" or "off" to progressBarFill. Any sound tied to that change lives in the
        /// node's state machine.
        /// </summary>
        public void SetProgressBarFillSound(bool isEnabled)
        {
            if (isEnabled)
                ProgressBarFill_On();
            else
                ProgressBarFill_Off();
        }

        /// <summary>
        /// True sends "sound_play" to soundBg and false sends "sound_stop".
        /// </summary>
        public void UpdateSoundState(bool play)
        {
            if (play)
                SoundBg_SoundPlay();
            else
                SoundBg_SoundStop();
        }

        /// <summary>
        /// Posts Show only when the node rests in StaticHide. In any other state, including
        /// mid-animation, it returns a completed task, so awaiting callers neither wait nor restart
        /// the animation.
        /// </summary>
        public Task MainChestHolderAnimShowAsync(CancellationToken token)
        {
            return _animShowChest.IsInState(States.StaticHide) 
                ? _animShowChest.PostStateMachineEventAsync(States.Show, token) 
                : Task.CompletedTask;
        }
        
        /// <summary>
        /// Mirrors the show method: Hide is posted only from StaticShow, and otherwise the call
        /// completes at once.
        /// </summary>
        public Task MainChestHolderAnimHideAsync(CancellationToken token)
        {
            return _animShowChest.IsInState(States.StaticShow) 
                ? _animShowChest.PostStateMachineEventAsync(States.Hide, token) 
                : Task.CompletedTask;
        }
        
        /// <summary>
        /// These interface members have empty bodies here. The Task-returning ones hand back
        /// completed tasks, so awaiting them finishes immediately.
        /// </summary>
        public void UpdateConvertButtonState(bool isEnabled) { }
        public void SetChestPointTooltipInfo(ChestInfoOption chestData) { }
        public void ShowChestPointTooltip(int index, int countOfChests, ChestPointTooltipPosition position) { }
        public Task ScaleUpChestPointHolder(int index, CancellationToken cancellationToken) => Task.CompletedTask;
        public Task ScaleDownChestPointHolder(int index, CancellationToken cancellationToken) => Task.CompletedTask;
        /// <summary>
        /// Sends hideTooltip to the min-stars tooltip node.
        /// </summary>
        public void HideAllChestPointTooltips() => MinStarsTooltipStates_HideTooltip();

        /// <summary>
        /// Activation posts animPot unless the pot is already in animPot or activePot. Deactivation
        /// posts disactivePot unless the pot is already there. For example, pot 2 in disactivePot
        /// with isActive true animates once, and a repeat call while it is in animPot does nothing.
        /// </summary>
        public async Task SetChestPointStateAsync(int index, bool isActive, CancellationToken cancellationToken)
        {
            if (isActive &&
                !_chestPointsHoldersWithStates[index].IsInState(States.AnimPot) &&
                !_chestPointsHoldersWithStates[index].IsInState(States.ActivePot))
            {
                await _chestPointsHoldersWithStates[index].PostStateMachineEventAsync(States.AnimPot, cancellationToken);
                return;
            }

            if (!isActive &&
                !_chestPointsHoldersWithStates[index].IsInState(States.DisactivePot))
            {
                await _chestPointsHoldersWithStates[index].PostStateMachineEventAsync(States.DisactivePot, cancellationToken);
            }
        }

        /// <summary>
        /// Writes the price as plain digits, unlike ConvertPrice, which uses comma formatting.
        /// </summary>
        public void SetChestPointPrice(int chestPointIndex, int price) => _chestPrices[chestPointIndex].TextRenderer.Text = price.ToString();
        public void ShowTimerTooltip() { }
        
        /// <summary>
        /// Builds the event name from the count, so 4 sends "4_pots". Counts 3 to 5 match N3Pots to
        /// N5Pots in States.
        /// </summary>
        public void SetChestPointsCount(int count)
            => _pointsBox.StateMachine.SendEvent($"{count}_pots");

        /// <summary>
        /// Returns the stored list itself rather than a copy. A caller that edits it changes the
        /// positions returned for that count from then on.
        /// </summary>
        public List<float> GetChestPointsPositions(int count) => _chestPositionDictionary[count];

        /// <summary>
        /// Write-only; the label text is produced by the ToCommaSeparatedString extension.
        /// </summary>
        public int ConvertPrice
        {
            set => _numUp.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// Write-only; the value is shown as plain digits in the min-stars tooltip text.
        /// </summary>
        public int MinStarsAmount
        {
            set => _minStarsTxt.TextRenderer.Text = value.ToString();
        }
        
        public void SetCurrentPotValues(ChestInfo chestInfo)
        {
            _txt.TextRenderer.Text = string.Format(CurrentChestInfoTemplate, chestInfo.TotalCount, chestInfo.Count);
            
            // Rareness 2 to 5 selects "star_2" to "star_5". Every other value, including 0, 1,
            // negatives and 6 or more, falls back to "star_1". For example, 4 posts "star_4" and 7
            // posts "star_1".
            if (chestInfo.Rareness > 1 && chestInfo.Rareness < 6)
                _stars.PostStateMachineEvent($"star_{chestInfo.Rareness}");
                else
                _stars.PostStateMachineEvent("star_1");
        }

        /// <summary>
        /// Write-only; the value goes straight to the progress node's Numeric.Value without any
        /// clamping here.
        /// </summary>
        public float Progress
        {
            set => _starsProgress.Numeric.Value = value;
        }

        /// <summary>
        /// Icon holders of pots 0 to 4 in index order. The property is assigned in OnInitialize and
        /// is null before that.
        /// </summary>
        public IList<ContainerNode> ChestContainers { get; private set; }
        /// <summary>
        /// Reads the node fields set by InitializeComponents. If it ran before them, every list
        /// here would hold nulls.
        /// </summary>
        protected override void OnInitialize()
        {
            ChestContainers = new List<ContainerNode>
            {
                _pot_0chestsStateschestIconHolder,
                _pot_1chestsStateschestIconHolder,
                _pot_2chestsStateschestIconHolder,
                _pot_3chestsStateschestIconHolder,
                _pot_4chestsStateschestIconHolder
            };
            
            // Only the counts 3, 4 and 5 get an entry.
            _chestPositionDictionary =
                new Dictionary<int, List<float>> {{3, _chestPositions3}, {4, _chestPositions4}, {5, _chestPositions5}};
            
            _chestPrices = new List<BitmapTextNode>
            {
                _pot_0chestsStatesstarsPrice,
                _pot_1chestsStatesstarsPrice,
                _pot_2chestsStatesstarsPrice,
                _pot_3chestsStatesstarsPrice,
                _pot_4chestsStatesstarsPrice
            };
            
            _chestPointsHoldersWithStates = new List<ControlNode>
            {
                _pot_0chestsStates,
                _pot_1chestsStates,
                _pot_2chestsStates,
                _pot_3chestsStates,
                _pot_4chestsStates
            };
            
            // The lambda reads ConvertClicked at click time, so handlers added after
            // initialization still fire. With no subscriber, a click does nothing.
            _convertBtn.Clicked += () => ConvertClicked?.Invoke();
            // A click on fakeButton closes the min-stars tooltip.
            _fakeButton.Clicked += MinStarsTooltipStates_HideTooltip;
                
            base.OnInitialize();
        }

        public event Action ConvertClicked;
        public event Action<int> ChestPointClicked;

        /// <summary>
        /// Each helper below sends one fixed event string, matching a constant in States, to one
        /// node's state machine. Unlike the async methods, they do not check the current state
        /// first.
        /// </summary>
        public void StarConverterContainer_Default() => _starConverterContainer.StateMachine.SendEvent("default");

        public void StarConverterContainer_Anim() => _starConverterContainer.StateMachine.SendEvent("anim");

        public void AnimShowChest_Show() => _animShowChest.StateMachine.SendEvent("show");

        public void AnimShowChest_Hide() => _animShowChest.StateMachine.SendEvent("hide");

        public void AnimShowChest_StaticHide() => _animShowChest.StateMachine.SendEvent("staticHide");

        public void AnimShowChest_StaticShow() => _animShowChest.StateMachine.SendEvent("staticShow");

        public void Stars_Star1() => _stars.StateMachine.SendEvent("star_1");

        public void Stars_Star2() => _stars.StateMachine.SendEvent("star_2");

        public void Stars_Star3() => _stars.StateMachine.SendEvent("star_3");

        public void Stars_Star4() => _stars.StateMachine.SendEvent("star_4");

        public void Stars_Star5() => _stars.StateMachine.SendEvent("star_5");

        public void ConvertBtn_Up() => _convertBtn.StateMachine.SendEvent("up");

        public void ConvertBtn_Disable() => _convertBtn.StateMachine.SendEvent("disable");

        public void Flag_ClayTitle() => _flag.StateMachine.SendEvent("clayTitle");

        public void Flag_CeramicTitle() => _flag.StateMachine.SendEvent("ceramicTitle");

        public void Flag_ClassicTitle() => _flag.StateMachine.SendEvent("classicTitle");

        public void Flag_RoyalTitle() => _flag.StateMachine.SendEvent("royalTitle");

        public void Flag_DivineTitle() => _flag.StateMachine.SendEvent("divineTitle");

        public void Flag_PegasusTitle() => _flag.StateMachine.SendEvent("pegasusTitle");

        public void Flag_OlympianTitle() => _flag.StateMachine.SendEvent("olympianTitle");

        public void ProgressBarFill_Off() => _progressBarFill.StateMachine.SendEvent("off");

        public void ProgressBarFill_On() => _progressBarFill.StateMachine.SendEvent("on");

        public void ProgressBarEmpty_Off() => _progressBarEmpty.StateMachine.SendEvent("off");
        public void ProgressBarEmpty_On() => _progressBarEmpty.StateMachine.SendEvent("on");

        /// <summary>
        /// These send the same events that SetChestPointsCount builds for counts 3, 4 and 5.
        /// </summary>
        public void PointsBox_3Pots() => _pointsBox.StateMachine.SendEvent("3_pots");

        public void PointsBox_4Pots() => _pointsBox.StateMachine.SendEvent("4_pots");

        public void PointsBox_5Pots() => _pointsBox.StateMachine.SendEvent("5_pots");

        /// <summary>
        /// These address one pot node directly. SetChestPointStateAsync reaches the same nodes by
        /// index through _chestPointsHoldersWithStates.
        /// </summary>
        public void Pot0chestsStates_ActivePot() => _pot_0chestsStates.StateMachine.SendEvent("activePot");

        public void Pot0chestsStates_DisactivePot() => _pot_0chestsStates.StateMachine.SendEvent("disactivePot");

        public void Pot0chestsStates_AnimPot() => _pot_0chestsStates.StateMachine.SendEvent("animPot");

        public void Pot1chestsStates_ActivePot() => _pot_1chestsStates.StateMachine.SendEvent("activePot");

        public void Pot1chestsStates_DisactivePot() => _pot_1chestsStates.StateMachine.SendEvent("disactivePot");

        public void Pot1chestsStates_AnimPot() => _pot_1chestsStates.StateMachine.SendEvent("animPot");

        public void Pot2chestsStates_ActivePot() => _pot_2chestsStates.StateMachine.SendEvent("activePot");

        public void Pot2chestsStates_DisactivePot() => _pot_2chestsStates.StateMachine.SendEvent("disactivePot");

        public void Pot2chestsStates_AnimPot() => _pot_2chestsStates.StateMachine.SendEvent("animPot");

        public void Pot3chestsStates_ActivePot() => _pot_3chestsStates.StateMachine.SendEvent("activePot");

        public void Pot3chestsStates_DisactivePot() => _pot_3chestsStates.StateMachine.SendEvent("disactivePot");

        public void Pot3chestsStates_AnimPot() => _pot_3chestsStates.StateMachine.SendEvent("animPot");

        public void Pot4chestsStates_ActivePot() => _pot_4chestsStates.StateMachine.SendEvent("activePot");

        public void Pot4chestsStates_DisactivePot() => _pot_4chestsStates.StateMachine.SendEvent("disactivePot");

        public void Pot4chestsStates_AnimPot() => _pot_4chestsStates.StateMachine.SendEvent("animPot");

        public void MinStarsTooltipStates_Default() => _minStarsTooltipStates.StateMachine.SendEvent("default");

        public void MinStarsTooltipStates_ShowTooltip() => _minStarsTooltipStates.StateMachine.SendEvent("showTooltip");

        public void MinStarsTooltipStates_HideTooltip() => _minStarsTooltipStates.StateMachine.SendEvent("hideTooltip");

        public void FakeButton_Up() => _fakeButton.StateMachine.SendEvent("up");

        public void SoundBg_SoundPlay() => _soundBg.StateMachine.SendEvent("sound_play");

        public void SoundBg_SoundStop() => _soundBg.StateMachine.SendEvent("sound_stop");
        
        /// <summary>
        /// Each lookup searches under a node found on an earlier line, so the order follows the
        /// scene tree: sceneStarConverter, starConverter, starConverterStates,
        /// starConverterContainer, then their children. Moving a lookup above its parent's lookup
        /// would make it search from a null parent.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sceneStarConverter = _sceneObject.FindById<ProjectionBoundsNode>("sceneStarConverter");
            _starConverter = _sceneStarConverter.FindById<BoundsLayoutElementNode>("starConverter");
            _starConverterStates = _starConverter.FindById<ControlNode>("starConverterStates");
            _starConverterContainer = _starConverterStates.FindById<ControlNode>("starConverterContainer");
            _animShowChest = _starConverterContainer.FindById<ControlNode>("animShowChest");
            _convertBtn = _starConverterContainer.FindById<ButtonNode>("convertBtn");
            _titles = _starConverterContainer.FindById<ContainerNode>("titles");
            _progressBar = _starConverterContainer.FindById<ControlNode>("progressBar");
            _progressBarFill = _starConverterContainer.FindById<ControlNode>("progressBarFill");
            _progressBarEmpty = _starConverterContainer.FindById<ControlNode>("progressBarEmpty");
            _pointsBox = _starConverterContainer.FindById<ControlNode>("pointsBox");
            _minStarsTooltipStates = _starConverterContainer.FindById<ControlNode>("minStarsTooltipStates");
            _soundBg = _starConverterContainer.FindById<ControlNode>("soundBg");
            _potsPh = _animShowChest.FindById<ColorCorrectionNode>("potsPh");
            _lineTxt = _animShowChest.FindById<ColorCorrectionNode>("lineTxt");
            _numUp = _convertBtn.FindById<BitmapTextNode>("numUp");
            _flag = _titles.FindById<ControlNode>("flag");
            _starsProgress = _progressBar.FindById<ProgressBarNode>("starsProgress");
            _pot_0 = _pointsBox.FindById<RenderStatesNode>("pot_0");
            _pot_1 = _pointsBox.FindById<RenderStatesNode>("pot_1");
            _pot_2 = _pointsBox.FindById<RenderStatesNode>("pot_2");
            _pot_3 = _pointsBox.FindById<RenderStatesNode>("pot_3");
            _pot_4 = _pointsBox.FindById<RenderStatesNode>("pot_4");
            _fakeButton = _minStarsTooltipStates.FindById<ButtonNode>("fakeButton");
            _minStarsTxt = _minStarsTooltipStates.FindById<BitmapTextNode>("minStarsTxt");
            _stars = _lineTxt.FindById<ControlNode>("stars");
            _txt = _lineTxt.FindById<BitmapTextNode>("txt");
            // Every pot has children named "chestsStates", "starsPrice" and "chestIconHolder".
            // Each lookup starts from that pot's own node, so it gets that pot's copy rather than
            // another pot's.
            _pot_0chestsStates = _pot_0.FindById<ControlNode>("chestsStates");
            _pot_1chestsStates = _pot_1.FindById<ControlNode>("chestsStates");
            _pot_2chestsStates = _pot_2.FindById<ControlNode>("chestsStates");
            _pot_3chestsStates = _pot_3.FindById<ControlNode>("chestsStates");
            _pot_4chestsStates = _pot_4.FindById<ControlNode>("chestsStates");
            _pot_0chestsStatesstarsPrice = _pot_0chestsStates.FindById<BitmapTextNode>("starsPrice");
            _pot_1chestsStatesstarsPrice = _pot_1chestsStates.FindById<BitmapTextNode>("starsPrice");
            _pot_2chestsStatesstarsPrice = _pot_2chestsStates.FindById<BitmapTextNode>("starsPrice");
            _pot_3chestsStatesstarsPrice = _pot_3chestsStates.FindById<BitmapTextNode>("starsPrice");
            _pot_4chestsStatesstarsPrice = _pot_4chestsStates.FindById<BitmapTextNode>("starsPrice");
            _pot_0chestsStateschestIconHolder = _pot_0chestsStates.FindById<ContainerNode>("chestIconHolder");
            _pot_1chestsStateschestIconHolder = _pot_1chestsStates.FindById<ContainerNode>("chestIconHolder");
            _pot_2chestsStateschestIconHolder = _pot_2chestsStates.FindById<ContainerNode>("chestIconHolder");
            _pot_3chestsStateschestIconHolder = _pot_3chestsStates.FindById<ContainerNode>("chestIconHolder");
            _pot_4chestsStateschestIconHolder = _pot_4chestsStates.FindById<ContainerNode>("chestIconHolder");

            base.InitializeComponents();
        }
        
        /// <summary>
        /// These are the event and state names used with the node state machines. IsInState and
        /// PostStateMachineEventAsync use these constants, while the helper methods repeat the same
        /// literals, so renaming a state means changing both.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Anim = "anim";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string StaticHide = "staticHide";
            public const string StaticShow = "staticShow";
            public const string Star1 = "star_1";
            public const string Star2 = "star_2";
            public const string Star3 = "star_3";
            public const string Star4 = "star_4";
            public const string Star5 = "star_5";
            public const string Up = "up";
            public const string Disable = "disable";
            public const string ClayTitle = "clayTitle";
            public const string CeramicTitle = "ceramicTitle";
            public const string ClassicTitle = "classicTitle";
            public const string RoyalTitle = "royalTitle";
            public const string DivineTitle = "divineTitle";
            public const string PegasusTitle = "pegasusTitle";
            public const string OlympianTitle = "olympianTitle";
            public const string Off = "off";
            public const string On = "on";
            public const string N3Pots = "3_pots";
            public const string N4Pots = "4_pots";
            public const string N5Pots = "5_pots";
            public const string ActivePot = "activePot";
            public const string DisactivePot = "disactivePot";
            public const string AnimPot = "animPot";
            public const string ShowTooltip = "showTooltip";
            public const string HideTooltip = "hideTooltip";
            public const string SoundPlay = "sound_play";
            public const string SoundStop = "sound_stop";
        }
    }
}
