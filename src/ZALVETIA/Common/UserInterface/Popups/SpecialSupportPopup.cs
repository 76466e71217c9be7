/*
 * Base for support popups with a hidden gesture: seven taps on hooked text send the logs through
 * the injected log sender. Subclasses attach their taps in SubscribeOnSendLogItemClick, which runs
 * after base initialization, for example over hit areas made by AddTouchHook.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Events;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.Content.MiniContent.Audio;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.Threading;

namespace ZALVETIA.Common.UserInterface.Popups
{
    public abstract class SpecialSupportPopup<T> : PopupV3Layout<T>
    {
        protected System.Action SpecialSupportGesture;
        private int _numOfTapsOnVersion;

        protected abstract void SubscribeOnSendLogItemClick();

        protected SpecialSupportPopup(ContainerNode node, ILogSenderWithPopup logSender) : base(node)
        {
            Id = "SupportPopup";
            // The async lambda is invoked as an Action, so the tap handler does not await the
            // send.
            SpecialSupportGesture += async () => { await logSender.SendLogsAsync(); };
        }

        protected virtual void OnSendLogItemClick()
        {
            _numOfTapsOnVersion++;
            // The counter persists across taps and resets only when it reaches 7.
            if (_numOfTapsOnVersion == 7)
            {
                SpecialSupportGesture?.Invoke();
                _numOfTapsOnVersion = 0;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeOnSendLogItemClick();
        }

        protected WidgetNode AddTouchHook(AbstractTextRendererNode node)
        {
            // Returns null when the text node's parent is not a ContainerNode. The hit area copies
            // the text's position, truncated to int, and its rendered size.
            if (!(node.Parent is ContainerNode))
                return null;

            var clickSymbolHook = new WidgetNode(node.Game, 0);
            var parent = node.Parent as ContainerNode;
            clickSymbolHook.BoundingRect = new Rectangle((int)node.TransformModel.Position.X, (int)node.TransformModel.Position.Y,
                node.TextRenderer.Size.Width, node.TextRenderer.Size.Height);
            clickSymbolHook.TouchableArea = clickSymbolHook.BoundingRect;
            parent.AddChild(clickSymbolHook);
            return clickSymbolHook;
        }
    }
}
