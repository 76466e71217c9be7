/*
 * Drives the respin panel's two pig win counters and the respin sounds. Initialize resolves every
 * scene node and sound from the scene provider, and it must run before any other member, since
 * they all use those fields. Two running totals, copper and red, are shown in shortened text.
 * InitCounters zeroes them, UpdateCounters recalculates them from a response and the current bet,
 * and the Increment methods add to them and replay the node animation. The sound members either
 * play immediately or return interval actions for a caller to sequence.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Scene;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins
{
    internal class Slot287StickyIconController
    {
        public Slot287StickyIconController(
            ISlotSceneProvider sceneProvider,
            Slot287IconsDataProvider iconsProvider,
            Slot287BetProvider betProvider)
        {
            _sceneProvider = sceneProvider;
            _iconsProvider = iconsProvider;
            _betProvider = betProvider;
        }

        public void Initialize()
        {
            // The lookups are nested. The pig nodes sit under respin_panel, and each counter's
            // "txt" text node sits under its pig's counter node.
            var respinPanel = _sceneProvider.SlotScene.FindById<AbstractNode>("respin_panel");

            _greenEmerald = respinPanel.FindById<AbstractNode>("pig_copper");
            _blackEmerald = respinPanel.FindById<AbstractNode>("pig_red");
            
            _greenPotWinText = _greenEmerald
                .FindById<AbstractNode>("pig_copper_counter")
                .FindById<AbstractTextRendererNode>("txt");

            _blackPotWinText = _blackEmerald
                .FindById<AbstractNode>("pig_red_counter")
                .FindById<AbstractTextRendererNode>("txt");

            InitializeSounds();
        }

        private void InitializeSounds()
        {
            // All five sounds come from SoundScene, not SlotScene.
            _copperPigLandingSound = _sceneProvider.SoundScene.FindById<AbstractNode>("landing_copper_piggy_sound").GetSound();
            _redPigLandingSound = _sceneProvider.SoundScene.FindById<AbstractNode>("landing_red_piggy_sound").GetSound();
            _pigPriceUpdateSound = _sceneProvider.SoundScene.FindById<AbstractNode>("number_piggy_update_sound").GetSound();
            _respinsEndSound = _sceneProvider.SoundScene.FindById<AbstractNode>("finish_respin_win_sound").GetSound();
            _bankPigWinSound = _sceneProvider.SoundScene.FindById<AbstractNode>("win_bank_piggy_sound").GetSound();
        }

        public void InitCounters()
        {
            // Resets both totals and their text to zero, discarding any earlier increments.
            _copperPigWin = 0;
            _redPigWin = 0;

            _greenPotWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();
            _blackPotWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
        }

        public void UpdateCounters(SpinResponse response)
        {
            // The bet is read once and used for both totals.
            var bet = _betProvider.GetBet();

            // The totals are replaced, not added to, so any increments made before this call are
            // overwritten by the provider's values.
            _copperPigWin = _iconsProvider.GetCopperPigWin(response, bet);
            _redPigWin = _iconsProvider.GetRedPigWin(response, bet);

            _greenPotWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();
            _blackPotWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
        }

        public void IncrementGreenPotWin(double amount)
        {
            // The amount is added to the running total. For example, 10 + 2.5 gives 12.5, which is
            // then formatted by ToShortenedStringEx.
            _copperPigWin += amount;
            _greenPotWinText.TextRenderer.Text = _copperPigWin.ToShortenedStringEx();

            // "static" and "anim" are posted in this order on every increment, including when the
            // amount is zero.
            _greenEmerald.PostStateMachineEvent("static");
            _greenEmerald.PostStateMachineEvent("anim");
        }
        
        public void IncrementBlackPotWin(double amount)
        {
            _redPigWin += amount;
            _blackPotWinText.TextRenderer.Text = _redPigWin.ToShortenedStringEx();
            
            // Same two-event sequence as the green pot, sent to the black pig node.
            _blackEmerald.PostStateMachineEvent("static");
            _blackEmerald.PostStateMachineEvent("anim");
        }

        public void PlayPriceUpdateSound()
        {
            _pigPriceUpdateSound.PlaySound();
        }

        public void PlayEmeraldSound(bool isMixed)
        {
            // True plays the red landing sound and false plays the copper one.
            if (isMixed)
            {
                _redPigLandingSound.PlaySound();
            }
            else
            {
                _copperPigLandingSound.PlaySound();
            }
        }

        public AbstractIntervalAction GetEmeraldSoundAction(bool isMixed)
        {
            // Captures isMixed when the action is created and plays the sound when the running
            // action sequence reaches it.
            return new FuncIntervalAction(() => PlayEmeraldSound(isMixed), true);
        }
        
        public AbstractIntervalAction GetBankWinSoundAction()
        {
            // Returns the play animation from the sound node, so the sound can be queued in a
            // sequence instead of played immediately.
            return _bankPigWinSound.GetPlaySoundAnimation();
        }
        
        public AbstractIntervalAction GetRespinEndSoundAction()
        {
            return _respinsEndSound.GetPlaySoundAnimation();
        }

        private readonly ISlotSceneProvider _sceneProvider;
        private readonly Slot287IconsDataProvider _iconsProvider;
        private readonly Slot287BetProvider _betProvider;

        private AbstractTextRendererNode _greenPotWinText;
        private AbstractTextRendererNode _blackPotWinText;

        private SoundPlayerNode _copperPigLandingSound;
        private SoundPlayerNode _redPigLandingSound;
        private SoundPlayerNode _pigPriceUpdateSound;
        private SoundPlayerNode _respinsEndSound;
        private SoundPlayerNode _bankPigWinSound;
        private AbstractNode _greenEmerald;
        private AbstractNode _blackEmerald;
        
        /// <summary>
        /// These totals persist across calls and change only through InitCounters, UpdateCounters
        /// and the two Increment methods.
        /// </summary>
        private double _copperPigWin;
        private double _redPigWin;
    }
}
