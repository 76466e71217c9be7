/*
 * Drives the look and sound of Slot118's mini slots: the top jackpot panels, the person glow
 * logos, the two line blinks, the darkness overlay and the jackpot popup. Slot118MiniSlotsSwitcher
 * builds its expand and collapse sequences from the action factories here. LoadMiniSlot creates
 * the Slot118MiniSlotScene that ShowAnimatedLogo, ShowWinLogo and GetJackpotAction act on, so a
 * scene must be loaded before those run. After Subscribe, the MiniSlotsStarted and
 * MiniSlotsCompleted events dim or restore the scene and light or clear the person logos.
 * Slot118MiniSlotScene loads one mini slot object, attaches it under its holder and later disposes
 * it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common;
using ZALVETIA.Common.UI;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Slot.Slot.Slot118.Events;
using ContentSystem.Scenes;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Components.Types;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot118
{
    class Slot118MiniSlotAnimator : SlotComponent, 
        IListener<Slot118Events.MiniSlotsCompleted>,
        IListener<Slot118Events.MiniSlotsStarted>
    {
        protected GameComponent SoundScene;
        protected GameComponent SlotScene;
        protected Slot118MiniSlotScene MiniSlotScene;
        
        /// <summary>
        /// Five entries, indexed by mini slot number minus one. Initialize fills them from
        /// top_panel1..top_panel5 and person_glow_1..person_glow_5 under the jackpot node.
        /// </summary>
        private GameComponent[] _topJackpotPanels = new GameComponent[5];
        private GameComponent[] _topPersonLogo = new GameComponent[5];
        private GameComponent _leftLineAnimation;
        private GameComponent _rightLineAnimation;
        
        private SlotPopupController _slotPopupController;
        
        /// <summary>
        /// Reel count of the first reel engine; Handle(MiniSlotsStarted) uses it as the loop bound
        /// over the person logos.
        /// </summary>
        private int _mainEngineReelsCount;
        
        private const string JackpotPopupPath = "slot/popups/mini-slot/scene.object";
        private const string DarknessId = "darkness";
        private const string BlinkState = "blink";
        private const string LeftLineAnimationName = "line_1";
        private const string RightLineAnimationName = "line_0";
        /// <summary>
        /// Mini slots numbered above this use the right line animation; those at or below it use
        /// the left one.
        /// </summary>
        private const int MaxSlotWithRightPosition = 3;
        /// <summary>
        /// Milliseconds between the panel blink and logo start and the line blink in
        /// GetStartMiniSlotAnimation.
        /// </summary>
        private const int PauseBeforeLineBlink = 1000;
        /// <summary>
        /// Milliseconds Handle(MiniSlotsStarted) waits before dimming the scene.
        /// </summary>
        private const int ShowDarknessDelay = 400;

        public override void Initialize()
        {
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            SlotScene = MachineEnvironment.SlotScene;
            
            SoundScene = MachineEnvironment.SoundsScene;
            var jackpot = SlotScene.BfSearch("jackpot");
            
            for (var i = 0; i < _topJackpotPanels.Length; i++)
            {
                _topJackpotPanels[i] = jackpot.BfSearch($"top_panel{i + 1}");
                _topPersonLogo[i] = jackpot.BfSearch($"person_glow_{i + 1}");
            }

            _leftLineAnimation = SlotScene.BfSearch(LeftLineAnimationName);
            _rightLineAnimation = SlotScene.BfSearch(RightLineAnimationName);
            
            var interactable = (MultiEngineMachineEnvironment) MachineEnvironment;

            // The cast requires a multi-engine environment, and only the first engine's reel
            // config is read.
            _mainEngineReelsCount = interactable.MultiReelEngines.ReelEngines.First().ReelConfig.ReelCount;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }
        
        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// An index of 0 or below means no mini slot, so an empty zero-length action is returned.
        /// Otherwise the series blinks the top panel, plays logo_win_{n}, animates the loaded
        /// scene's logo, waits 1000 ms and then blinks the line. MiniSlotScene is read inside the
        /// lambda, so LoadMiniSlot only has to run before the action plays, not before it is built.
        /// </summary>
        public virtual AbstractIntervalAction GetStartMiniSlotAnimation(int miniSlotIndex)
        {
            var index = miniSlotIndex - 1;
            if (index < 0)
            {
                return new EmptyIntervalAction(0);
            }

            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    _topJackpotPanels[index].PostStateMachineEvent(BlinkState);
                    SoundScene.BfSearch($"logo_win_{miniSlotIndex}")
                        .GetSoundWrapper()
                        .Play();
                    MiniSlotScene.ShowAnimatedLogo();
                }),
                new EmptyIntervalAction(PauseBeforeLineBlink),
                GetLineBlinkAction(miniSlotIndex)
            );
        }

        /// <summary>
        /// The caller's lineAction is returned unchanged when the index is below 1 or engine 0 is
        /// the active engine. Jackpot wins get the full jackpot sequence and None gets an empty
        /// action. Every other win type blinks the line while, in parallel, the win sound plays and
        /// the scene shows its win logo and counts up the amount. The sound node is looked up when
        /// the action is built, not when it plays.
        /// </summary>
        public AbstractIntervalAction GetMiniSlotWinningAction(int miniSlotIndex, AbstractIntervalAction lineAction,
            int activeEngineIndex, long winAmount, MiniSlotWinType winType)
        {
            if (miniSlotIndex - 1 < 0 || activeEngineIndex == 0)
            {
                return lineAction;
            }
            
            if (winType == MiniSlotWinType.Jackpot)
            {
                return GetJackpotAnimation(miniSlotIndex, winAmount);
            }
            
            if (winType == MiniSlotWinType.None)
            {
                return new EmptyIntervalAction(0);
            }
            
            var miniSlotWinSound = SoundScene.BfSearch("mini_slot_win").GetSoundWrapper();
            return new SeriesAction(
                new ParallelInterval(
                GetLineBlinkAction(miniSlotIndex),
                new FuncIntervalAction(() =>
                {
                    miniSlotWinSound.Play();
                    MiniSlotScene.ShowWinLogo(winAmount, winType);
                })
                ));
        }

        /// <summary>
        /// The steps run in order: line blink, jackpot sound, the scene's firework state, then the
        /// win popup. GetJackpotAction is called while the series is built, so a mini slot scene
        /// must already be loaded when this method is called, not only when the action plays.
        /// </summary>
        protected AbstractIntervalAction GetJackpotAnimation(int miniSlotIndex, long jackpotAmount)
        {
            var blinkAction = GetLineBlinkAction(miniSlotIndex);
        
            var jackpotSound = SoundScene.BfSearch("jakpot_sound");
            var sound = jackpotSound.GetSoundWrapper();

            return new SeriesAction(
                blinkAction,
                new FuncIntervalAction(()=>
                {
                    sound.Play();
                }),
                MiniSlotScene.GetJackpotAction(),
                new FuncIntervalAction(async () =>
                {
                    await ShowPopup(jackpotAmount);
                })
            );
        }

        /// <summary>
        /// Picks the line by position: mini slot 4 or 5 uses "line_0", and 1 to 3 use "line_1".
        /// </summary>
        protected AbstractIntervalAction GetLineBlinkAction(int miniSlotIndex)
        {
            if (miniSlotIndex > MaxSlotWithRightPosition)
            {
                return _rightLineAnimation.PostStateMachineEventAndWait("on");
            }
            
            return _leftLineAnimation.PostStateMachineEventAndWait("on");
        }

        /// <summary>
        /// Builds the inner jackpot popup from JackpotPopupPath, sets the amount and shows it
        /// through the popup controller created in Initialize.
        /// </summary>
        private async Task ShowPopup(long winAmount)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<InnerJackpotPopupWithSkipV3>(JackpotPopupPath);

            popup.SetWin(winAmount);
            await _slotPopupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// gameZone is 1-based, from 1 to 5, and the action only posts the panel blink.
        /// </summary>
        public AbstractIntervalAction GetSingleMiniSlotOpeningAction(int gameZone)
        {
            return new FuncIntervalAction(() =>
                {
                    _topJackpotPanels[gameZone - 1].PostStateMachineEvent(BlinkState);
                });
        }

        /// <summary>
        /// Resets the zone's top panel to "default" and turns its person logo on; the switcher runs
        /// this after a mini slot collapses. gameZone is 1-based.
        /// </summary>
        public AbstractIntervalAction GetSingleMiniSlotClosedAction(int gameZone)
        {
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    _topJackpotPanels[gameZone - 1].PostStateMachineEvent("default");
                    _topPersonLogo[gameZone - 1].PostStateMachineEvent("on");
                })
            );
        }

        /// <summary>
        /// Because the method is async void, the sender does not wait for it. The 400 ms delay uses
        /// the machine cancellation token, and if that is cancelled the darkness and logos are left
        /// untouched. Afterwards a reel's person logo is lit when the event lists that reel as
        /// having no mini slot, or when the reel lies before the first mini slot. With
        /// FirstMiniSlotIndex 3, for example, reels 0 and 1 light whatever the list holds.
        /// </summary>
        public async void Handle(Slot118Events.MiniSlotsStarted message)
        {
            try
            {
                await Task.Delay(ShowDarknessDelay, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            SlotScene.FindById(DarknessId).PostStateMachineEvent("show");
            
            for (var i = 0; i < _mainEngineReelsCount; i++)
            {
                if (message.ReelsWithoutMiniSlots.Contains(i) || i < message.FirstMiniSlotIndex - 1)
                {
                    _topPersonLogo[i].PostStateMachineEvent("on");
                }
            }
        }

        /// <summary>
        /// Lifts the darkness and turns off every person logo, including those lit by
        /// GetSingleMiniSlotClosedAction.
        /// </summary>
        public void Handle(Slot118Events.MiniSlotsCompleted message)
        {
            SlotScene.FindById(DarknessId).PostStateMachineEvent("default");
            
            foreach (var topPersonLogo in _topPersonLogo)
            {
                topPersonLogo.PostStateMachineEvent("off");
            }
        }

        /// <summary>
        /// Replaces MiniSlotScene with a new scene for this zone. Its Initialize loads the object
        /// and attaches it to the slot scene, and throws if the object cannot be loaded.
        /// </summary>
        public virtual void LoadMiniSlot(int gameZone)
        {
            MiniSlotScene = new Slot118MiniSlotScene(gameZone, MachineEnvironment.ResourceFactory , MachineEnvironment.SlotParams.SceneVersion);
            MiniSlotScene.Initialize(SlotScene);
        }

        /// <summary>
        /// Passing 0 disposes whichever scene is loaded. A non-zero index must match the loaded
        /// scene's zone, or Slot118MiniSlotScene.Dispose throws. The field is cleared, so a second
        /// call does nothing.
        /// </summary>
        public void DisposeMiniSlot(int minislotIndex = 0)
        {
            if (MiniSlotScene != null)
            {
                MiniSlotScene.Dispose(minislotIndex);
                MiniSlotScene = null;
            }
        }
        
        public override void Dispose()
        {
            DisposeMiniSlot();
            base.Dispose();
        }
    }

    /// <summary>
    /// Owns one loaded mini slot object with its logo, win counter and jackpot firework. The
    /// 1-based zone number selects both the object file and the node ids.
    /// </summary>
    class Slot118MiniSlotScene : IDisposable
    {
        /// <summary>
        /// Milliseconds over which ShowWinLogo animates the win text to the amount.
        /// </summary>
        public static readonly int DigitAnimationDuration = 1000;
        
        private const string JackpotState = "jackpot";
        private const string X5WinState = "x5win";
        
        private readonly IResourceFactory _resourceFactory;
        private readonly SceneVersion _sceneVersion;
        private readonly int _miniSlotIndex;

        protected GameComponent MiniSlotScene;
        
        private GameComponent _miniSlotInsideLogo;
        private GameComponent _jackpotFirework;
        private GameComponent _winTextBox;

        public Slot118MiniSlotScene(int miniSlotIndex, IResourceFactory resourceFactory, SceneVersion sceneVersion)
        {
            _miniSlotIndex = miniSlotIndex;
            _resourceFactory = resourceFactory;
            _sceneVersion = sceneVersion;
        }

        /// <summary>
        /// Loads slot/slot{n}.object, finds win_jackpot, logo{n} and its total_win text, resets the
        /// text to "0" and adds the object under slot_{n}/slot_holder. If the load returns null it
        /// throws before anything is attached.
        /// </summary>
        public virtual void Initialize(GameComponent slotScene)
        {
            MiniSlotScene = _resourceFactory.Load<GameComponent>($"slot/slot{_miniSlotIndex}.object");
            
            if (MiniSlotScene == null)
            {
                throw new NullReferenceException("_miniSlotScene = null");
            }

            _jackpotFirework = MiniSlotScene.BfSearch("win_jackpot");
            _miniSlotInsideLogo = MiniSlotScene.FindById($"logo{_miniSlotIndex}");
            _winTextBox = _miniSlotInsideLogo.FindById("total_win");

            _winTextBox.GetFormattedTextLine().Text = "0";

            slotScene.BfSearch($"slot_{_miniSlotIndex}").FindById("slot_holder").AddChild(MiniSlotScene);
        }

        public AbstractIntervalAction GetJackpotAction()
        {
            return _jackpotFirework.PostStateMachineEventAndWait(JackpotState);
        }

        public void ShowDefaultLogo()
        {
            _miniSlotInsideLogo.PostStateMachineEvent("default");
        }

        public void ShowAnimatedLogo()
        {
            _miniSlotInsideLogo.PostStateMachineEvent("anim");
        }

        public void ShowWinLogo(long winAmount, MiniSlotWinType winType)
        {
            _miniSlotInsideLogo.PostStateMachineEvent(GetWinStateNameByWinType(winType));
            _winTextBox.AnimateDigitValue(winAmount, DigitAnimationDuration);
        }

        /// <summary>
        /// X5 maps to "x5win"; every other type, including Jackpot and None if passed, maps to
        /// "win".
        /// </summary>
        protected virtual string GetWinStateNameByWinType(MiniSlotWinType winType)
        {
            return winType == MiniSlotWinType.X5 ? X5WinState : "win";
        }

        public virtual void UpdateSpinCounter(int value)
        {
            
        }

        /// <summary>
        /// Removes the object from its parent and disposes it, without clearing the field.
        /// </summary>
        public virtual void Dispose()
        {
            var scene = MiniSlotScene;
            if (scene != null)
            {
                scene.RemoveFromParentAndDispose();
            }
        }

        /// <summary>
        /// 0 acts as a wildcard for any zone. Any other index that differs from this scene's zone
        /// throws InvalidOperationException without disposing anything.
        /// </summary>
        public virtual void Dispose(int miniSlotIndex)
        {
            if (miniSlotIndex != _miniSlotIndex && miniSlotIndex != 0)
            {
                throw new InvalidOperationException("Try to dispose incorrect minislot scene");
            }
            
            Dispose();
        }
    }
}
