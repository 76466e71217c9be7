/*
 * Wraps a single scene control as a share toggle. Its IsShare flag flips on each click and is
 * overwritten by sharing messages, which also set the control's down state. Enable only switches
 * the control's touchability.
 */
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

using Monosyne.Components;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3.Widgets;

using CheckBox = Monosyne.Scene.V2.Widgets.CheckBox;

using ReelsEngine.V2ToV3Migration;

namespace MinigameEngine.Core.Components
{
    public class ShareComponent : IShareComponent
    {
        #region Fields

        private bool _enable;

        #endregion

        #region Constructors

        public ShareComponent(GameComponent btn)
        {
            Source = btn;

            // Only check boxes get a click handler. For any other control, IsShare changes only
            // through ProceedMessage.
            if (Source is CheckBox || Source is CheckBoxNode)
            {
                GameComponentExtensions.SubscribeOnClicked(Source, _shareCheckbox_Clicked);
            }

            // The control starts untouchable until something sets Enable to true.
            Enable = false;
        }

        #endregion

        #region Implementation of IRoundComponent

        public GameComponent Source { get; private set; }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
        }

        #endregion

        #region Implementation of IShareComponent

        public bool IsShare { get; private set; }

        public bool Enable
        {
            get
            {
                return _enable;
            }

            set
            {
                _enable = value;
                GameComponentExtensions.SetButtonsTouchability(Source, value);
            }
        }

        #endregion

        #region Implementation of IComponent

        public void ProceedMessage(IMessageCore message)
        {
            var sharing = message as ISharingMessage;
            if (sharing != null)
            {
                IsShare = sharing.IsShare;
                // The down state follows the message, so the control's look matches the stored
                // flag.
                GameComponentExtensions.SetDown(Source, sharing.IsShare);
            }
        }

        public void Start()
        {
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Flips the stored flag; the control's down state is not changed here.
        /// </summary>
        private void _shareCheckbox_Clicked()
        {
            IsShare = !IsShare;
        }

        #endregion
    }
}
