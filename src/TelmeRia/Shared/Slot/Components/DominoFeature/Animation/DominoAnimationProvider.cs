using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Animation
{
    /// <summary>
    /// The dominoes of a spin, one after another: each appears on its reel cell; those the board gains fly to the
    /// board and are laid in its next slot, matched to the domino before them as the board's restore does (turned
    /// round when their bottom does not meet the previous top; the gold one doubles the previous top); the others
    /// only appear and go.
    /// </summary>
    public class DominoAnimationProvider
    {
        private readonly DominoPanelComponent _panel;
        private readonly DominoUiControl _commonDomino;
        private readonly DominoUiControl _goldDomino;
        private readonly Vector2D _targetPosition;

        /// <param name="dominoes">The common domino's control, then the gold one's.</param>
        public DominoAnimationProvider(DominoPanelComponent panel, List<DominoUiControl> dominoes, Vector2D targetPosition)
        {
            _panel = panel;
            _commonDomino = dominoes[0];
            _goldDomino = dominoes[1];
            _targetPosition = targetPosition;
        }

        /// <param name="dominoes">Each domino's cell position, its id in DominoConstants.DominoIds and whether it
        /// flies to the board.</param>
        /// <param name="isBoardComplete">Set when the flying dominoes fill the board's current path.</param>
        public AbstractIntervalAction GetFlyingAction(List<Tuple<Vector2D, int, bool>> dominoes, ref bool isBoardComplete)
        {
            var goldId = DominoConstants.DominoIds.Count - 1;
            var pathSize = DominoConstants.BoardDominoesAmountTemplates[_panel.PathIndex];
            var slot = _panel.ActiveDominoes;
            var previousTop = _panel.NextDominoState;
            var actions = new List<AbstractIntervalAction>();

            foreach (var (position, dominoId, flies) in dominoes)
            {
                var control = dominoId == goldId ? _goldDomino : _commonDomino;
                var top = DominoConstants.DominoIds[dominoId].Item1;
                var bottom = DominoConstants.DominoIds[dominoId].Item2;
                var invert = false;
                if (flies)
                {
                    if (dominoId == goldId)
                    {
                        top = bottom = previousTop;
                    }
                    else
                    {
                        invert = previousTop != 0 && bottom != previousTop;
                    }

                    previousTop = invert ? bottom : top;
                }

                var shownTop = invert ? bottom : top;
                var shownBottom = invert ? top : bottom;
                actions.Add(new FuncIntervalAction(() => control.SetDomino(shownTop, shownBottom)));
                actions.Add(control.GetAppearAction(position));
                if (flies)
                {
                    var angle = _panel.GetTargetAngle(Math.Min(slot, pathSize - 1));
                    actions.Add(control.GetFlyAction(position, _targetPosition, angle));
                    actions.Add(control.GetHideAction());
                    var (landedTop, landedBottom, landedInvert) = (top, bottom, invert);
                    actions.Add(new FuncIntervalAction(() => _panel.IncrementActiveDominoes(landedTop, landedBottom, landedInvert)));
                    slot++;
                }
                else
                {
                    actions.Add(control.GetHideAction());
                }
            }

            isBoardComplete = slot >= pathSize;
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// A full path: a pause, then the board moves on to its next path.
        /// </summary>
        public AbstractIntervalAction GetPanelIncrementAction()
        {
            return new SequenceInterval(_panel.GetIncrementPanelDelayAction(), _panel.IncrementPanelState());
        }
    }
}
