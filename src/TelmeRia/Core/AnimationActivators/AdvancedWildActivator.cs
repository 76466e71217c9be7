using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// Plays wild animations on wild objects held per reel, one for each wild icon the machine
    /// knows. The icon inside a wild object is found through the name convention, and a start
    /// animation moves the object to the icon's row.
    /// </summary>
    public class AdvancedWildActivator : IReelAnimationActivator
    {
        public const int CycleAnimation = WildActivator.CycleAnimation;

        private const string CycleState = "cycle";

        private readonly GameComponent[][] _wilds;
        private readonly IReelAnimationNameConvention _nameConvention;
        private readonly List<IconDescr> _wildIndexes;
        private readonly Vector2D _symbolSize;
        private readonly GameComponent _animIconHolder;

        public AdvancedWildActivator(GameComponent[][] wilds, IReelAnimationNameConvention nameConvention,
            IEnumerable<IconDescr> wildIndexes, Vector2D symbolSize, GameComponent animIconHolder)
        {
            _wilds = wilds;
            _nameConvention = nameConvention;
            _wildIndexes = wildIndexes.ToList();
            _symbolSize = symbolSize;
            _animIconHolder = animIconHolder;
        }

        public ReelEngine Engine { get; set; }

        /// <summary>
        /// When true each reel shows its own icon art: the icon id is the wild index plus the reel
        /// number.
        /// </summary>
        protected virtual bool IsNeedIncrement => true;

        /// <summary>
        /// When true the cycle animation also moves the wild to the icon's row.
        /// </summary>
        protected virtual bool IsNeedOffsetAllTime => false;

        public virtual void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            var wild = GetWild(reelNum, iconIndex);
            if (wild == null)
            {
                return;
            }

            // A wild taken away by Deinitialize goes back under the holder before it plays again.
            if (!wild.IsInitialized)
            {
                _animIconHolder.AddChild(wild);
            }

            var transform = wild.GetTransformModel();
            if ((animationNum != CycleAnimation || IsNeedOffsetAllTime) && transform != null)
            {
                transform.Position = new Vector2D(transform.Position.X, _symbolSize.Y * iconPosition);
            }

            var iconId = GetIconId(reelNum, iconIndex);
            StartWildAnim(GetIcon(wild, iconId), GetAnimationName(animationNum), iconId);
            OnStarted(reelNum, iconPosition, iconIndex, animationNum);
        }

        public virtual void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            var wild = GetWild(reelNum, iconIndex);
            if (wild == null)
            {
                return;
            }

            GetIcon(wild, GetIconId(reelNum, iconIndex)).PostStateMachineEvent(_nameConvention.GetStopStateName());
            OnStoped(reelNum, iconPosition, iconIndex, animationNum);
        }

        /// <summary>
        /// The length of the animation's state in milliseconds, or 0 for an icon that is no wild.
        /// </summary>
        public virtual float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            var wild = GetWild(reelNumber, iconIndex);
            if (wild == null)
            {
                return 0f;
            }

            return GetIcon(wild, GetIconId(reelNumber, iconIndex)).FindStateDuration(GetAnimationName(animationNumber));
        }

        /// <summary>
        /// Takes every wild off its parent; Start puts a wild back when it plays again.
        /// </summary>
        public virtual void Deinitialize()
        {
            foreach (var reelWilds in _wilds.Where(w => w != null))
            {
                foreach (var wild in reelWilds.Where(w => w != null))
                {
                    wild.GetParent()?.RemoveChild(wild);
                }
            }
        }

        protected virtual void StartWildAnim(GameComponent wildObject, string animName, int iconIndex)
        {
            wildObject.PostStateMachineEvent(animName);
        }

        protected virtual void OnStarted(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
        }

        protected virtual void OnStoped(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
        }

        private string GetAnimationName(int animationNum)
        {
            return animationNum == CycleAnimation ? CycleState : _nameConvention.GetStartStateName(animationNum);
        }

        private int GetIconId(int reelNum, int iconIndex)
        {
            return IsNeedIncrement ? iconIndex + reelNum : iconIndex;
        }

        /// <summary>
        /// The wild of the reel for this wild icon: the reel's objects follow the order of the wild
        /// indexes, and a reel with fewer objects uses its first. Null for an icon that is no wild.
        /// </summary>
        private GameComponent GetWild(int reelNum, int iconIndex)
        {
            var wildNumber = _wildIndexes.FindIndex(w => w.IconIndex == iconIndex);
            if (wildNumber < 0 || reelNum < 0 || reelNum >= _wilds.Length || _wilds[reelNum] == null || _wilds[reelNum].Length == 0)
            {
                return null;
            }

            return _wilds[reelNum][wildNumber < _wilds[reelNum].Length ? wildNumber : 0];
        }

        /// <summary>
        /// The icon inside the wild named by the convention, or the wild itself when it has none.
        /// </summary>
        private GameComponent GetIcon(GameComponent wild, int iconId)
        {
            return wild.FindById<GameComponent>(_nameConvention.GetIconName(iconId)) ?? wild;
        }
    }
}
