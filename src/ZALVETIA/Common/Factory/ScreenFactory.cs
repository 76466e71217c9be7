using System.Reflection;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.Factory
{
    /// <summary>
    /// Builds the app's popups and screens: each popup's scene is loaded like any control's, and the popup is made
    /// with the services it takes besides its scene, then initialized. It is to implement
    /// ZALVETIA.Common.UserInterface.Factory.IScreenFactory; that interface's generic popups (IGenericPopup) and six
    /// other views have no class in the parts yet, so for now only the push controller names it.
    /// </summary>
    public class ScreenFactory : UiControlFactory
    {
        private readonly SoundManager _soundManager;
        private readonly UserInterface.ILogSenderWithPopup _logSender;

        public ScreenFactory(Game game, SoundManager soundManager, UserInterface.ILogSenderWithPopup logSender) : base(game)
        {
            _soundManager = soundManager;
            _logSender = logSender;
        }

        public Task<IReconnectPopup> ReconnectPopup()
        {
            var popup = new ReconnectPopup(LoadScene<ReconnectPopup>(), _soundManager, _logSender);
            popup.Initialize();
            return Task.FromResult<IReconnectPopup>(popup);
        }

        /// <summary>
        /// The root node of the scene that the popup's SceneResource attribute names.
        /// </summary>
        private ContainerNode LoadScene<T>()
        {
            var path = typeof(T).GetCustomAttribute<SceneResourceAttribute>().GetPath();
            return (ContainerNode) LoadScene(path, typeof(ContainerNode));
        }
    }
}
