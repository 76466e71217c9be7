/*
 * Animates ordinary reel icons on win lines alongside a stack animation. SetLastResponse stores
 * the visible reels and the win lines. OnAnimStarted collects win-line positions outside the
 * stack's columns and keeps those holding the stack's icon or a wild. It then starts their icon
 * animations and remembers them under that stack. OnAnimEnded stops those icons and forgets them,
 * and Dispose nulls all state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Entities;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.Stack
{
    public class StackedAdditionAnim : IDisposable
    {
        protected List<List<int>> _viewReels;
        private List<int> _wilds;
        private Dictionary<Stack, List<Entity>> _playIcons = new Dictionary<Stack, List<Entity>>();
        private HashSet<int> _winLineIcons;
        protected List<WinLineResult> _winLines;
        private TelmeRia.Core.ReelEngine _reelsEngine;
        
        public StackedAdditionAnim(TelmeRia.Core.ReelEngine reelsEngine, List<int> wilds)
        {
            _reelsEngine = reelsEngine;
            _wilds = wilds;
        }

        public virtual void SetLastResponse(SpinResult response)
        {
            if (response != null)
            {
                // Win lines are replaced only when the response has both superstacks and win
                // lines; otherwise the previous spin's lines stay.
                _viewReels = response.viewReels;
                if(response.superStacks != null && response.winLines != null)
                    _winLines = response.winLines;
            }
        }

        public void OnAnimStarted(Stack stack)
        {
            if(_reelsEngine == null || _viewReels == null)
                return; 
            
            // Example: a stack at column 1 with width 2 covers columns 1 and 2, so lastStackReel
            // is 2.
            int lastStackReel = stack.FirstIconPos.Width + stack.Size.Width - 1;
            // Rebuilt per started stack, and read by GetEntitiesForAnim right below.
            _winLineIcons = new HashSet<int>();
            foreach (var line in _winLines ?? Enumerable.Empty<WinLineResult>())
            {
                // Only lines longer than the stack width count. From each, entries are kept whose
                // list index is before the stack's first column or after its last.
                if (line.icons.Count > stack.Size.Width)
                {
                    _winLineIcons.UnionWith(line.icons.Where((item, index) => 
                        index < stack.FirstIconPos.Width || index > lastStackReel));
                }
            }

            // Each entity is started with an empty animation name and no callback; OnAnimEnded
            // stops it with the same empty name.
            var entities = GetEntitiesForAnim(stack.IconId);
            foreach (var entity in entities)
                _reelsEngine.StartAnimation(entity, "", null);
            
            // Stored only when non-empty; Dictionary.Add throws if the same stack is already
            // present.
            if(entities.Count != 0)
                _playIcons.Add(stack, entities);
        }
        
        /// <summary>
        /// Override point; by default the stacked icon itself or any wild counts.
        /// </summary>
        protected virtual bool IsAnimatedIcon(int icon, int stackedIcon)
        {
            return icon == stackedIcon || _wilds.Contains(icon);
        }
        
        private List<Entity> GetEntitiesForAnim(int iconId)
        {
            // Row length is taken from the first view-reel row, and positions are row-major.
            // Example: with 5 per row, position 7 gives y 1, x 2.
            var lastReel = _viewReels.FirstOrDefault().Count;
            
            var stackEntities = new List<Entity>();
            foreach (var pos in _winLineIcons)
            {
                var y = pos / lastReel;
                var x = pos % lastReel;
                
                if (IsAnimatedIcon(_viewReels[y][x], iconId))
                {
                    var icon = _reelsEngine.GetStopedEntity(x, y);
                    stackEntities.Add(icon);
                }
            }

            return stackEntities;
        }

        public void OnAnimEnded(Stack stack)
        {
            if (_playIcons.TryGetValue(stack, out var entities))
            {
                foreach (var entity in entities)
                    _reelsEngine.StopAnimation(entity, "");
                
                _playIcons.Remove(stack);
            }
        }

        public void Dispose()
        {
            _viewReels = null;
            _wilds = null;
            _winLineIcons = null;
            _winLines = null;
            _reelsEngine = null;
            _playIcons = null;
        }
    }
}
