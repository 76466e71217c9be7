/*
 * Scene control for one fallen icon, loaded from a slot resource. It shows a frame state, a prize
 * graphic state and a text holding the prize total. Setting IsSpecial or PrizeType posts a state
 * event to the matching child node. Setting PrizeValue or WinMultiplier rewrites the text with
 * their product in shortened form. The child nodes are looked up in InitializeComponents, so the
 * setters work only after that has run.
 */
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    [SlotResource ("slot/fallen_icon/scene.object")]
    [NotUniquePerMoment (15)]
    public class Slot245FallenIconUiControl : UiControl, ISlot245FallenIcon
    {
        #region Fields

        private bool _isSpecial;
        private int _prizeType;
        private long _prizeValue;
        /// <summary>
        /// The multiplier starts at 1, so an icon that never gets a multiplier shows its plain
        /// prize value.
        /// </summary>
        private int _winMultiplier = 1;

        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource ( );

        private ControlNode _frame;
        private ControlNode _prize;
        private AbstractTextRendererNode _prizeText;

        #endregion

        #region Properties

        public bool IsSpecial
        {
            get => _isSpecial;
            set
            {
                _isSpecial = value;
                // A special icon posts show_1; any other icon posts show_0.
                _frame.PostStateMachineEvent ($"show_{(_isSpecial ? 1 : 0)}");
            }
        }

        public int PrizeType
        {
            get => _prizeType;
            set
            {
                _prizeType = value;
                _prize.PostStateMachineEvent ($"show_{_prizeType}");
            }
        }

        public long PrizeValue
        {
            get => _prizeValue;
            set
            {
                _prizeValue = value;
                UpdateTotalPrize ( );
            }
        }

        /// <summary>
        /// For example, a prize value of 250 with multiplier 4 gives 1000.
        /// </summary>
        public long TotalPrizeValue =>
            _prizeValue * WinMultiplier;

        public int WinMultiplier
        {
            get => _winMultiplier;
            set
            {
                _winMultiplier = value;
                UpdateTotalPrize ( );
            }
        }

        public AbstractNode Node => this;

        public Point CurrentPosition { get; set; }

        #endregion

        #region Ctors

        public Slot245FallenIconUiControl ( AbstractNode rootNode ) : base (rootNode)
        {

        }

        #endregion

        #region Methods

        protected override void InitializeComponents ( )
        {
            base.InitializeComponents ( );

            _frame = _sceneObject.FindById<ControlNode> ("frame");
            _prize = _sceneObject.FindById<ControlNode> ("prize");
            _prizeText = _sceneObject.FindById<AbstractTextRendererNode> ("coin_txt");
        }

        private void UpdateTotalPrize ( )
        {
            // Both the PrizeValue and WinMultiplier setters call this, so the text follows
            // whichever value changed last.
            _prizeText.TextRenderer.Text = TotalPrizeValue.ToShortenedStringEx ( );
        }

        public void CollectPrize ( )
        {
            // Only the prize graphic is reset; the stored values and the prize text stay as they
            // are.
            _prize.PostStateMachineEvent ("default");
        }

        protected override void Dispose ( bool disposing )
        {
            // Explicit disposal cancels the control's own token source before base disposal runs.
            if ( disposing )
                _tokenSource.Cancel ( );

            base.Dispose (disposing);
        }

        #endregion
    }
}
