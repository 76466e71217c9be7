using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// Slot 109's big zeus: the video over the reels once three zeus stacks stand, as Slot109TightenComponent
    /// drives it (built for the spin, run when the reels settle, reset and destroyed when the free spins end).
    /// A built video takes over the run's hold on the awaiter it was built with and releases it once it has
    /// played (on the moving path the slot stop action leaves that release to it); a played one stays in its free spins state
    /// until it is reset.
    /// </summary>
    public class Slot109BigVideoComponent
    {
        private const string BigZeusId = "big_zeus";
        private const string PlayState = "play";
        private const string DefaultState = "default";

        private MachineEnvironment _environment;
        private AbstractNode _video;
        private Awaiter<bool> _awaiter;

        public bool IsLoaded => _video != null;
        public bool IsAnimating { get; private set; }
        public bool IsFreeSpinsState { get; private set; }

        public void Initialize(MachineEnvironment environment)
        {
            _environment = environment;
        }

        public void BuildAnimation(Awaiter<bool> awaiter)
        {
            _video = _environment.GameScene.FindById<AbstractNode>(BigZeusId);
            _awaiter = awaiter;
        }

        /// <summary>
        /// Does nothing when no video was built for the spin.
        /// </summary>
        public async Task RunAnimationAsync()
        {
            if (_video == null)
            {
                return;
            }

            IsAnimating = true;
            _environment.SoundsScene.BfSearch<AbstractNode>(Slot109Constants.BigZeusAppearSoundId).GetSound().Play();
            await _video.PostStateMachineEventAsync(PlayState);
            IsAnimating = false;
            IsFreeSpinsState = true;
            _awaiter?.Release();
            _awaiter = null;
        }

        public Task ResetAnimationAsync()
        {
            IsFreeSpinsState = false;
            return _video.PostStateMachineEventAsync(DefaultState);
        }

        public void DestroyAnimation()
        {
            _video = null;
        }

        public void Deinitialize()
        {
            _awaiter = null;
            _video = null;
            _environment = null;
        }
    }
}
