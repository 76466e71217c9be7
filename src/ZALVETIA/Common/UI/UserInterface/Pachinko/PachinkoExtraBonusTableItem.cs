/*
 * Holds the nodes of one tier row in the extra bonus table and offers two operations on them:
 * writing a number into the row's value texts, and starting the row's animation. The screen
 * control builds one instance per status type in its OnInitialize and calls ShowAnimationAsync
 * from AnimateTableRowAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko
{
    public class PachinkoExtraBonusTableItem
    {
        private readonly ControlNode _animContainer;
        private readonly BitmapTextNode _regularValueTextNode;
        private readonly BitmapTextNode _customValueTextNode;
        /// <summary>
        /// May be null, in which case ShowAnimationAsync only posts the event to the container.
        /// </summary>
        private readonly System.Action _flyAnimationAction;
        private readonly BitmapTextNode _flyValueTextNode;

        public PachinkoExtraBonusTableItem(
            ControlNode animContainer,
            BitmapTextNode regularValueTextNode,
            BitmapTextNode customValueTextNode,
            System.Action flyAnimationAction,
            BitmapTextNode flyValueTextNode
        )
        {
            _animContainer = animContainer;
            _regularValueTextNode = regularValueTextNode;
            _customValueTextNode = customValueTextNode;
            _flyAnimationAction = flyAnimationAction;
            _flyValueTextNode = flyValueTextNode;
        }

        /// <summary>
        /// A null text node is skipped. For value 1500, every node present shows 1500.
        /// </summary>
        public void SetValue(int value)
        {
            // преобразование int в string один раз и используем заново
            string strValue = value.ToString();
            if (_flyValueTextNode != null)
            {
                _flyValueTextNode.TextRenderer.Text = strValue;
            }
            if (_regularValueTextNode != null)
            {
                _regularValueTextNode.TextRenderer.Text = strValue;
            }
            if (_customValueTextNode != null)
            {
                _customValueTextNode.TextRenderer.Text = strValue;
            }
        }

        /// <summary>
        /// The fly action runs synchronously first, and only then is the state posted to the
        /// container. The returned task comes solely from that posted event.
        /// </summary>
        public Task ShowAnimationAsync(string state, CancellationToken cancellationToken)
        {
            _flyAnimationAction?.Invoke();
            return _animContainer.PostStateMachineEventAsync(state, cancellationToken);
        }
    }
}
