/*
 * Manages the respin big video. Show creates a character-specific video control and a disappear
 * control under the placeholder node and starts the background sound. Hide returns an action that
 * plays the collapse sound, hides the video and shows the disappear control in parallel. After
 * that it stops the sound and removes and forgets both controls. Show must run before Hide is
 * called, because Hide reads both control fields.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin.BigVideo
{
    class Slot106RespinsBigVideo
    {
        private readonly SlotUiControlFactory _controlFactory;

        private readonly ContainerNode _holder;

        private readonly SoundPlayerNode _bgSound;

        private readonly SoundPlayerNode _collapseSound;

        private Slot106BigVideoControl _videoControl;

        private Slot106BigVideoDisappearControl _videoDisappearControl;

        public Slot106RespinsBigVideo(GameComponent scene, SlotUiControlFactory controlFactory)
        {
            _controlFactory = controlFactory;
            _holder = scene.FindById<ContainerNode>("big_video_placeholder");
            // Takes the first sound player under each node, so each node must contain at least one
            // or the indexing throws.
            _bgSound = scene.FindById<AbstractNode>("respin_bg_sound").FindByType<SoundPlayerNode>()[0];
            _collapseSound = scene.FindById<AbstractNode>("big_video_collapse").FindByType<SoundPlayerNode>()[0];
        }

        public void Show(int character)
        {
            _videoDisappearControl = _controlFactory.CreateAndInitialize<Slot106BigVideoDisappearControl>();
            _holder.AddChild(_videoDisappearControl);

            // The character number fills the dynamic resource path of the video control.
            _videoControl = _controlFactory.CreateAndInitialize<Slot106BigVideoControl>(character);
            _holder.AddChild(_videoControl);

            _videoControl.Show();
            _bgSound.Play();
        }

        /// <summary>
        /// Only the final step detaches the controls, so they stay in the scene until all three
        /// parallel parts have finished.
        /// </summary>
        public AbstractIntervalAction Hide()
        {
            return new SequenceInterval(
                new ParallelInterval(
                    new PlaySoundAction(_collapseSound.ToSoundWrapper()), 
                    _videoControl.HideAndWait(),
                    _videoDisappearControl.ShowAndWait()),
                new FuncIntervalAction(
                    () =>
                    {
                        _bgSound.Stop();
                        _holder.RemoveChild(_videoControl);
                        _holder.RemoveChild(_videoDisappearControl);
                        // Once cleared, Show must run again before the next Hide, since Hide
                        // dereferences both fields.
                        _videoControl = null;
                        _videoDisappearControl = null;
                    }, 
                    true));
        }
    }
}
