/*
 * Holds the footer's seven sound players, looked up once by fixed ids in the scene. Each public
 * method stops its player and then plays it again, so a repeated click restarts the sound instead
 * of overlapping it. A player that is null turns its method into a no-op.
 */
using TelmeRia.Shared;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Footer {
    public class FooterSoundModel {
        readonly ISoundPlayerWrapper _increase;
        readonly ISoundPlayerWrapper _decrease;
        readonly ISoundPlayerWrapper _spin;
        readonly ISoundPlayerWrapper _stop;
        readonly ISoundPlayerWrapper _paytable;
        readonly ISoundPlayerWrapper _startFreeSpins;
        readonly ISoundPlayerWrapper _autoSpinsMenu;

        /// <summary>
        /// Private, so instances come only from Create. Parameter order is increase, decrease,
        /// spin, stop, paytable, startFreeSpins, autoSpinsMenu.
        /// </summary>
        private FooterSoundModel(
            ISoundPlayerWrapper increase,
            ISoundPlayerWrapper decrease,
            ISoundPlayerWrapper spin,
            ISoundPlayerWrapper stop,
            ISoundPlayerWrapper paytable,
            ISoundPlayerWrapper startFreeSpins,
            ISoundPlayerWrapper autoSpinsMenu
        ) {
            _increase = increase;
            _decrease = decrease;
            _spin = spin;
            _stop = stop;
            _paytable = paytable;
            _startFreeSpins = startFreeSpins;
            _autoSpinsMenu = autoSpinsMenu;
        }

        /// <summary>
        /// Each id is read with FindById and its result is used without a null check. The locals
        /// are gathered in a different order from the constructor's parameters, but are passed by
        /// matching position.
        /// </summary>
        public static FooterSoundModel Create(GameComponent scene) {
            var increase = scene.FindById<GameComponent>("increase").GetSoundWrapper();
            var decrease = scene.FindById<GameComponent>("decrease").GetSoundWrapper();
            var stop = scene.FindById<GameComponent>("stop_click").GetSoundWrapper();
            var spin = scene.FindById<GameComponent>("spin_click").GetSoundWrapper();
            var paytable = scene.FindById<GameComponent>("paytable_back_to_game").GetSoundWrapper();
            var startFreeSpins = scene.FindById<GameComponent>("free_spins_close").GetSoundWrapper();
            var autoSpinsMnu = scene.FindById<GameComponent>("auto_spins_menu").GetSoundWrapper();
            return new FooterSoundModel(increase, decrease, spin, stop, paytable, startFreeSpins, autoSpinsMnu);
        }

        /// <summary>
        /// Stopping first makes rapid presses restart the sound from the beginning.
        /// </summary>
        public void Increase() {
            if (_increase == null) return;
            _increase.Stop();
            _increase.Play();
        }

        public void Decrease() {
            if (_decrease == null) return;
            _decrease.Stop();
            _decrease.Play();
        }

        public void AutoSpinsMenu() {
            if (_autoSpinsMenu == null) return;
            _autoSpinsMenu.Stop();
            _autoSpinsMenu.Play();
        }

        public void Spin() {
            if (_spin == null) return;
            _spin.Stop();
            _spin.Play();
        }

        public void Stop() {
            if (_stop == null) return;
            _stop.Stop();
            _stop.Play();
        }

        public void Paytable() {
            if (_paytable == null) return;
            _paytable.Stop();
            _paytable.Play();
        }

        public void StartFreeSpins() {
            if (_startFreeSpins == null) return;
            _startFreeSpins.Stop();
            _startFreeSpins.Play();
        }
    }
}
