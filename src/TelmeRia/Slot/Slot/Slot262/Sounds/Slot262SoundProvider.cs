/*
 * Supplies this slot's multiplier, coin and pot sounds from the sound scene. Each sound node is
 * looked up by id through a Lazy, once, on first use. The properties wrap their node in a
 * play-sound action on every read, while the pot landing sound is played directly.
 */
using System;
using TelmeRia.Shared;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot262.Sounds
{
	internal class Slot262SoundProvider : ISlot262SoundProvider
	{
		private readonly ISlotSceneProvider _slotSceneProvider;
		/// <summary>
		/// Lazy fields mean the sound scene is searched only when a sound is first needed. The
		/// found node is then reused for every later access.
		/// </summary>
		private Lazy<SoundPlayerNode> _multiplierRespinsSound;
		private Lazy<SoundPlayerNode> _multiplierFlySound;
        private Lazy<SoundPlayerNode> _multiplierSound;
        private Lazy<SoundPlayerNode> _multiplierFlyBaseGameSound;
        private Lazy<SoundPlayerNode> _multiplierResetSound;
		private Lazy<SoundPlayerNode> _coinsFlySound;
		private Lazy<SoundPlayerNode> _potLandingSound;

		/// <summary>
		/// Each read calls GetPlaySoundAnimation again rather than returning a stored action.
		/// </summary>
		public AbstractIntervalAction MultiplierSound => Utils.GetPlaySoundAnimation(_multiplierSound.Value);
        public AbstractIntervalAction MultiplierResetSound => Utils.GetPlaySoundAnimation(_multiplierResetSound.Value);
		public AbstractIntervalAction MultiplierRespinsSound => Utils.GetPlaySoundAnimation(_multiplierRespinsSound.Value);
		public AbstractIntervalAction MultiplierFlySound => Utils.GetPlaySoundAnimation(_multiplierFlySound.Value);
        public AbstractIntervalAction MultiplierFlyBaseGameSound => Utils.GetPlaySoundAnimation(_multiplierFlyBaseGameSound.Value);
        public AbstractIntervalAction CoinsFlySound => Utils.GetPlaySoundAnimation(_coinsFlySound.Value);

		public Slot262SoundProvider(ISlotSceneProvider slotSceneProvider)
		{
			_slotSceneProvider = slotSceneProvider;
			// The lookup runs on first access, so any problem with an id shows up then, not during
			// construction.
			_multiplierRespinsSound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("change_respin_icon_amount_sound")
				.GetSound());
			_multiplierFlySound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("multiplier_move_to_clover_sound")
				.GetSound());
			_coinsFlySound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("respin_coins_fly")
				.GetSound());
			_multiplierSound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("change_clover_amount_sound")
				.GetSound());
            _multiplierFlyBaseGameSound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("increase_multiplier_sound")
                .GetSound());
            _multiplierResetSound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("multiplier_reset_sound")
                .GetSound());
			    _potLandingSound = new Lazy<SoundPlayerNode>(() => _slotSceneProvider.SoundScene.FindById<AbstractNode>("icon_golden_pot_landing")
					.GetSound());
		}

			/// <summary>
			/// Unlike the properties, this plays the sound immediately instead of returning an
			/// action to sequence.
			/// </summary>
			public void PlayPotLandingSound() => Utils.PlaySound(_potLandingSound.Value);

    }
}
