/*
 * Plays the sticky monster poster's animations. OnInitialize fetches each animation action once
 * from the postersIcon and posterValue nodes. Each async method starts one of these actions on the
 * scene object with the caller's token and returns the resulting task. The poster animation for a
 * monster is looked up by name on every call rather than cached.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.Ui
{
    [NotUniquePerMoment(5)]
    [SceneResource("game272/slot/posterIcons.object")]
    public partial class Slot272StickyIconUiControl : UiControl
    {
        private AbstractIntervalAction _appearAction;
        private AbstractIntervalAction _highlightAction;
        private AbstractIntervalAction _toSmallAction;
        private AbstractIntervalAction _showSmallAction;
        private AbstractIntervalAction _priceAppearAction;
        private AbstractIntervalAction _priceShowAction;

        public Slot272StickyIconUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Reads _postersIcon and _posterValue, so these nodes must already have been found by
        /// InitializeComponents. Appear uses "appear", highlight uses "animAppear", shrink uses
        /// "smallIcon", and the small and price steady states both use "static" on their own node.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _appearAction = _postersIcon.GetAnimation("appear");
            _highlightAction = _postersIcon.GetAnimation("animAppear");
            _toSmallAction = _postersIcon.GetAnimation("smallIcon");
            _showSmallAction = _postersIcon.GetAnimation("static");
            _priceAppearAction = _posterValue.GetAnimation("show");
            _priceShowAction = _posterValue.GetAnimation("static");
        }

        public Task AppearAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_appearAction, token);
        }

        public Task HighlightAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_highlightAction, token);
        }

        public Task PriceAppearAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_priceAppearAction, token);
        }

        public Task ToSmallAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_toSmallAction, token);
        }

        public Task ShowSmallAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_showSmallAction, token);
        }

        /// <summary>
        /// Runs the small static state and the price static state together. The task ends when both
        /// have finished.
        /// </summary>
        public Task ShowSmallWithPriceAsync(CancellationToken token)
        {
            return Task.WhenAll
            (
                _sceneObject.StartActionAsync(_showSmallAction, token),
                _sceneObject.StartActionAsync(_priceShowAction, token)
            );
        }

        /// <summary>
        /// The price is shown as a shortened text form rather than the raw number.
        /// </summary>
        public void SetPrice(double price)
        {
            _posterValueTxt.TextRenderer.Text = TypeExtensions.ToShortenedStringEx(price);
        }

        /// <summary>
        /// The animation name is built from the monster id on each call. For example, monster 7
        /// plays "poster7" on the _poster node.
        /// </summary>
        public Task SetMonsterIdAsync(int monsterId, CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_poster.GetAnimation("poster" + monsterId), token);
        }
    }
}
