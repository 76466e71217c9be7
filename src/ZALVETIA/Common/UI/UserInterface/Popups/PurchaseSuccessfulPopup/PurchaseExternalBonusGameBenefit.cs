/*
 * Presents an external bonus game entry of the purchase-success popup, with up to two lines of
 * text and a holder node for an icon supplied from outside. InitializeComponents resolves the
 * nodes. OnInitialize then gathers the two line renderers, in order, into _texts, and SetText
 * copies strings onto them by index. IconHolder and ExtractContainer give callers the holder node
 * and the detachable content. The holder and both text lines were found inside ContainerSize, so
 * they move with it.
 */
using System.Collections.Generic;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

// ReSharper disable IdentifierTypo

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    [SceneResource("Popups/ExternalBonusGame.object")]
    public class PurchaseExternalBonusGameBenefit : UiControl, IPurchaseBenefit
    {
        #region Public properties

        /// <summary>
        /// Exposes the holder node so a caller can attach an icon to it. It is null until
        /// InitializeComponents has run.
        /// </summary>
        public ContainerNode IconHolder => _purchaseIconHolder;

        #endregion Public properties

        #region Constructor

        public PurchaseExternalBonusGameBenefit(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion Constructor

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _texts = new List<ITextRenderer>
            {
                _externalBonusGame_line1.TextRenderer,
                _externalBonusGame_line2.TextRenderer,
            };
        }

        public ContainerNode ExtractContainer()
        {
            _sizeStatesContainer.RemoveChild(_containerSize);
            return _containerSize;
        }

        public void SetText(IList<string> text)
        {
            var count = System.Math.Min(_texts.Count, text.Count);
            for (var i = 0; i < count; ++i)
            {
                _texts[i].Text = text[i];
            }
        }

        #region States machine events

        public void SizeStatesContainer_BigIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.BigIcon);
        }

        public void SizeStatesContainer_SmallIcon()
        {
            _sizeStatesContainer.StateMachine.SendEvent(States.SmallIcon);
        }

        #endregion States machine events

        #region Protected methods

        protected override void InitializeComponents()
        {
            _sizeStatesContainer = _sceneObject.FindById<ControlNode>("sizeStatesContainer");
            _containerSize = _sizeStatesContainer.FindById<ContainerNode>("ContainerSize");
            _purchaseIconHolder = _containerSize.FindById<ContainerNode>("purchaseIconHolder");
            _externalBonusGame_line2 = _containerSize.FindById<BitmapTextNode>("externalBonusGame_line2");
            _externalBonusGame_line1 = _containerSize.FindById<BitmapTextNode>("externalBonusGame_line1");
            base.InitializeComponents();
        }

        #endregion Protected methods

        #region Protected fields

        protected ControlNode _sizeStatesContainer;
        protected ContainerNode _containerSize;
        protected ContainerNode _purchaseIconHolder;
        protected BitmapTextNode _externalBonusGame_line2;
        protected BitmapTextNode _externalBonusGame_line1;

        #endregion Protected fields

        #region Private fields

        /// <summary>
        /// Holds the text-line renderers in display order; OnInitialize fills it and SetText reads
        /// it.
        /// </summary>
        private IList<ITextRenderer> _texts;

        #endregion Private fields

        #region States

        public static class States
        {
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
        }

        #endregion States
    }
}
