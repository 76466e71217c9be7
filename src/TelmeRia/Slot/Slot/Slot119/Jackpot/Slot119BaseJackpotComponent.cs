using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot119.Jackpot
{
    /// <summary>
    /// The three doubloon jackpot meters of the regular engine: their panel items, the darkness over the
    /// reels, the counting activator and the win sound. Item i is the scene's "any_jackpot_{2 - i}", as
    /// Slot113's doubloon panel numbers its meters in reverse.
    /// </summary>
    internal class Slot119BaseJackpotComponent : ListenerSlotComponent
    {
        private const int JackpotsCount = 3;

        protected const double CountingDelta = JackpotConstants.CountingDelta;
        protected const int WinningJackpotCountingTime = JackpotConstants.WinningJackpotCountingTime;

        protected readonly JackpotPanelItem[] _jackpotItems = Enumerable.Range(0, JackpotsCount)
            .Select(i => new JackpotPanelItem { WinAnimations = new List<GameComponent>() })
            .ToArray();

        protected ControlNode _jackpotDarkness;
        protected ActionActivator _actionActivator;
        protected ReelEngine _reelEngine;
        protected MultiEngineResponseHolder _responseHolder;
        protected long _lastTotalBet;
        private SoundPlayerNode _winSound;

        public override void Initialize()
        {
            base.Initialize();
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse) { Action = new EmptyIntervalAction(0) };

            var environment = (MultiEngineMachineEnvironment) MachineEnvironment;
            _reelEngine = environment.MultiReelEngines.ReelEngines[Slot119Helper.RegularEngineIndex];
            _responseHolder = environment.MultiResponseHolder;

            var jackpotHolder = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");
            _jackpotDarkness = MachineEnvironment.SlotScene.FindById<ControlNode>(JackpotConstants.JackpotDarknessHolder);
            for (var i = 0; i < JackpotsCount; i++)
            {
                var nodeName = "any_jackpot_" + (JackpotsCount - i - 1);
                _jackpotItems[i].TextComponent = jackpotHolder.FindById<AbstractNode>(nodeName).FindById<BitmapTextNode>("digital_txt");
                AddWinAnimation(jackpotHolder, _jackpotItems[i].WinAnimations, nodeName + "_win");
                AddWinAnimation(jackpotHolder, _jackpotItems[i].WinAnimations, nodeName + "_win_darkness");
            }

            _winSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("jackpot_win_sound").GetSound();

            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        private static void AddWinAnimation(AbstractNode holder, List<GameComponent> animations, string name)
        {
            // A win animation the scene lacks is skipped.
            var animation = holder.FindById<AbstractNode>(name);
            if (animation != null)
            {
                animations.Add(animation);
            }
        }

        /// <summary>
        /// Runs on the first entry into the game only: it detaches itself, so overrides call base.
        /// </summary>
        protected virtual void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
        }

        /// <summary>
        /// The length of the jackpot icon's named animation (milliseconds); 0 where the icon has none.
        /// </summary>
        protected int GetIconAnimationDuration(string animName)
        {
            var icon = ((MultiEngineMachineEnvironment) MachineEnvironment).MultiIconModels[Slot119Helper.RegularEngineIndex]
                .Icon(Slot119Helper.JackpotIconId, true, 0);
            return icon != null && icon.GetActions().TryGetValue(animName, out var action) ? (int) action.DurationInMilliseconds : 0;
        }

        protected void PlayWinSound()
        {
            if (_winSound == null)
            {
                return;
            }

            // Stop first, so a sound still playing starts again from its beginning.
            _winSound.Stop();
            _winSound.Play();
        }

        protected virtual void OnActiveChanged(GameComponent pulser)
        {
            _actionActivator.Pause = !pulser.Active;
        }

        public override void Deinitialize()
        {
            _actionActivator?.Stop();
            base.Deinitialize();
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }
    }
}
