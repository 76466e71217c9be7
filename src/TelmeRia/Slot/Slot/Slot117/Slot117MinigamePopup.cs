/*
 * Runs a scatter minigame popup in which a picked button reveals a multiplier for a prize pool.
 * PostInitialize stores the spin's pool size in _winAmount and shows it. InitializeComponents
 * starts background sounds when the intro ends and makes the start button move the scene to the
 * "game" state. A pick runs ProcessButtonClickAsync, which reveals the multiplier and flies it
 * into the total-win object, ending on the response's ProgressivePrize. ProcessFinishSequenceAsync
 * then reveals the other buttons and passes multiplier, prize and _winAmount to the callback set
 * by WithWinPopup.
 */
using System.Threading.Tasks;
using TelmeRia;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;
using TelmeRia.Slot.Slot.Slot117;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot117
{
    internal class Slot117MinigamePopup : ScatterMinigamePopupV3
    {
        /// <summary>
        /// Durations in milliseconds: FLY_DURATION times the fly object's move and shrink, and
        /// PARTICLE_FLY_DURATION the particle's move to the total-win object.
        /// </summary>
        private const int FLY_DURATION = 450;
        private const int PARTICLE_FLY_DURATION = 700;
        private const int SHOW_WIN_POPUP_DELAY = 3000;

        /// <summary>
        /// Node ids found by BfSearch under this popup, so they must match the ids in the scene.
        /// </summary>
        private const string TOTAL_WIN_OBJECT = "total_win";
        private const string FLY_PARTICLE = "fly_particle";
        private const string FLY_OBJECT = "fly_object";
        private const string TOTAL_WIN_TEXT = "win_txt";
        private const string GlOW_STATE = "glow_loop";

        private const string BG_SOUNDS = "bg_sounds";
        private const string STARS_SOUNDS = "sounds_stars";
        private const string PARTICLE_SOUND = "partkl_sound";

        private const string StartButtonId = "start_btn";

        /// <summary>
        /// Receives multiplier, progressive prize and pool size in that order; while it is null no
        /// win popup is shown.
        /// </summary>
        private System.Action<double, double, double> _winPopupAction;
        private double _winAmount;

        private ButtonNode _startGameButton;

        public Slot117MinigamePopup(ContainerNode node) : base(node)
        {
        }

        public override void PostInitialize(IScatterGameRequestor scatterGameRequest, SpinResult spinResult)
        {
            base.PostInitialize(scatterGameRequest, spinResult);
            // Stored before any click so ProcessFinishSequenceAsync can pass the pool size on
            // later.
            _winAmount = spinResult.minigamePoolSize;
            this.BfSearch<BitmapTextNode>(TOTAL_WIN_TEXT).TextRenderer.Text = _winAmount.ToCommaSeparatedString();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            var introState = (this._sceneObject as ControlNode).StateMachine.FindStateById("intro");
            System.Action onIntroDone = null;
            // The handler detaches itself before playing, so background sounds start only on the
            // first intro end even if the intro state is entered again.
            onIntroDone = () =>
            {
                introState.EnterAction.Done -= onIntroDone;
                PlayBgSounds();
            };
            introState.EnterAction.Done += onIntroDone;

            _startGameButton = FindById<ButtonNode>(StartButtonId);
            // StartGame detaches itself and disables the button, so only the first touch posts
            // "game".
            _startGameButton.TouchEvent += StartGame;
        }

        private void StartGame(ControlNode sceneObject, AbstractTouchEvent e)
        {
            _startGameButton.TouchEvent -= StartGame;
            _startGameButton.Disabled = true;

            this._sceneObject.PostStateMachineEvent("game");
        }

        private void PlayBgSounds()
        {
            this.BfSearch<ControlNode>(BG_SOUNDS).PostStateMachineEvent("play");
        }
        
        protected override Task ProcessButtonClickAsync(ScatterResponse result)
        {
            // The pressed button's position in Buttons is the index into ScatterInfos, so both
            // lists must be in the same order.
            int index = this.Buttons.IndexOf(this.PressedButton);
            double multiplier = result.ScatterInfos[index].ProgressiveMultiplier;
            SetButtonText(PressedButton, $"X{multiplier}");

            
            ControlNode particle = this.BfSearch<ControlNode>(FLY_PARTICLE);
            ControlNode flyObject = this.BfSearch<ControlNode>(FLY_OBJECT);

            flyObject.BfSearch<BitmapTextNode>("win_text").TextRenderer.Text = $"X{multiplier}";
            
            ControlNode totalWin = this.BfSearch<ControlNode>(TOTAL_WIN_OBJECT);
            ControlNode starsSounds = this.BfSearch<ControlNode>(STARS_SOUNDS);
            ControlNode particleSound = this.BfSearch<ControlNode>(PARTICLE_SOUND);

            // Each button has its own glow node named by index, e.g. index 2 uses "glow_2".
            ControlNode glow = this.BfSearch<ControlNode>($"glow_{index}");
            ControlNode starGlow = this.BfSearch<ControlNode>("star_glow");
            // Steps run one after another, and the returned task completes only after the final
            // wait, when the total win is already updated.
            return this.StartActionAsync(new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    glow.PostStateMachineEvent(GlOW_STATE);
                    starsSounds.PostStateMachineEvent("down");
                }),
                new EmptyIntervalAction(this.PressedButton.FindStateDuration("win")),
                new FuncIntervalAction(() =>
                {
                    starsSounds.PostStateMachineEvent("win");
                    this.PressedButton.PostStateMachineEvent("win");
                }),
                new ParallelInterval(
                    new MoveToObjectV3(particle, this.PressedButton).WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDurationInMilliseconds(10),
                    new MoveToObjectV3(flyObject, this.PressedButton).WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDurationInMilliseconds(10),
                    new MoveToObjectV3(starGlow, this.PressedButton).WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDurationInMilliseconds(10)),
                new FuncIntervalAction(() =>
                {
                    starGlow.PostStateMachineEvent("win");
                    particle.PostStateMachineEvent("fly");
                    flyObject.PostStateMachineEvent("fly");
                    particleSound.PostStateMachineEvent("play");
                }),
                new EmptyIntervalAction(50),
                new ParallelInterval(
                        new SequenceInterval(
                            new ParallelInterval(
                                new MoveToObjectV3(flyObject, this.BfSearch<ControlNode>(TOTAL_WIN_OBJECT))
                                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                                    .WithDurationInMilliseconds(FLY_DURATION),
                                new ScaleAction(flyObject, FLY_DURATION, Vector2D.One, new Vector2D(.5f, .5f))),
                            new FuncIntervalAction(() => flyObject.Visible = false)),
                        new MoveToObjectV3(particle, this.BfSearch<ControlNode>(TOTAL_WIN_OBJECT))
                            .WithInterpolateFunction(Vector2D.LinearInterpolation)
                            .WithDurationInMilliseconds(PARTICLE_FLY_DURATION))
                    .WithDurationInMilliseconds(FLY_DURATION), new FuncIntervalAction(() =>
                {
                    // After the flights, the total-win text changes from the pool size to
                    // ProgressivePrize, and both flying nodes return to their default states.
                    totalWin.PostStateMachineEvent("win");
                    totalWin.BfSearch<BitmapTextNode>(TOTAL_WIN_TEXT).TextRenderer.Text =
                        TelmeRia.StringFormater.StringSeparatedByCommaFromNumber(result.ProgressivePrize);
                    particle.PostStateMachineEvent("default");
                    flyObject.PostStateMachineEvent("default");
                }),
                new EmptyIntervalAction(totalWin.FindStateDuration("win"))
            ));
        }
        
        /// <summary>
        /// Each unpicked button gets the multiplier from ScatterInfos at its own index and is
        /// dimmed, while the button at selectedIndex keeps its win state.
        /// </summary>
        protected override async Task ProcessFinishSequenceAsync(ScatterResponse clickResult, int selectedIndex)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                if (i != selectedIndex)
                {
                    SetButtonText(Buttons[i], $"X{clickResult.ScatterInfos[i].ProgressiveMultiplier}");
                    Buttons[i].PostStateMachineEvent("dimmed");
                }
            }

            // The 3-second wait keeps the revealed multipliers visible before background sounds
            // stop and the popup callback runs.
            await GameTimer.Wait(SHOW_WIN_POPUP_DELAY);
            this.BfSearch<ControlNode>(BG_SOUNDS).PostStateMachineEvent("default");
            

            ShowWinPopup(clickResult.ScatterInfos[selectedIndex].ProgressiveMultiplier, clickResult.ProgressivePrize, _winAmount);
        }

        /// <summary>
        /// Returns this popup so the call can be chained, and a later call replaces the earlier
        /// callback.
        /// </summary>
        public Slot117MinigamePopup WithWinPopup(System.Action<double, double, double> winPopup)
        {
            _winPopupAction = winPopup;
            return this;
        }

        private void ShowWinPopup( double multiplier,  double progressivePrize, double winAmount)
        {
            _winPopupAction?.Invoke(multiplier, progressivePrize, winAmount);
        }

        private void SetButtonText(ButtonNode btn, string text)
        {
            foreach (var item in btn.FindByType<BitmapTextNode>())
            {
                item.TextRenderer.Text = text;
            }
        }
    }
}
