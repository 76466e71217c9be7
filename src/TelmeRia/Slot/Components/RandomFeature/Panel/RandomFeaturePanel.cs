using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using TelmeRia.Core;
using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Components.RandomFeature.Panel
{
    /// <summary>
    /// The panel of queued random features in the slot scene: a pool of holders (the item nodes) shown
    /// in the panel's cells. A shift sends the head's holders out to the end point, moves the others
    /// towards the head and brings the incoming features in from the start point; a trigger takes a
    /// holder out of its cell, and a refill closes the gaps and fills the free cells.
    /// </summary>
    internal class RandomFeaturePanel<TFeatureItem> : IRandomFeaturePanel<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        private readonly ContainerNode _scene;
        private readonly ActionLauncher _actionLauncher;
        private readonly IRandomFeatureHolderFactory<TFeatureItem> _holderFactory;
        private readonly Stack<IRandomFeatureHolder<TFeatureItem>> _freeHolders = new Stack<IRandomFeatureHolder<TFeatureItem>>();
        private List<IRandomFeatureHolder<TFeatureItem>> _holders;
        private IRandomFeaturePanelNameConvention _names;
        private ContainerNode _panel;

        public RandomFeaturePanel(ReelEngine reelEngine, ContainerNode scene, ActionLauncher actionLauncher,
            RandomFeatureConfig<TFeatureItem> featureConfig, IRandomFeatureHolderFactory<TFeatureItem> holderFactory)
        {
            _scene = scene;
            _actionLauncher = actionLauncher;
            FeatureConfig = featureConfig;
            _holderFactory = holderFactory;
        }

        public IRandomFeatureQueue<TFeatureItem> FeatureQueue { get; private set; }

        protected RandomFeatureConfig<TFeatureItem> FeatureConfig { get; }

        protected IRandomFeaturePanelNameConvention Names => _names ?? (_names = CreateNameConvention());

        protected ContainerNode PanelNode => _panel ?? (_panel = _scene.FindById<ContainerNode>(Names.FeaturePanelName));

        protected virtual IRandomFeaturePanelNameConvention CreateNameConvention()
        {
            return new DefaultRandomFeaturePanelNameConvention();
        }

        /// <summary>
        /// The features take the cells from the head on, each holder standing in its cell.
        /// </summary>
        public void Initialize(IList<TFeatureItem> features)
        {
            InitializeFeatureHolderPool();
            for (var index = 0; index < FeatureQueue.MaxItemCount; index++)
            {
                var holder = FeatureQueue.Items[index];
                if (holder == null)
                    continue;
                if (index < features.Count)
                    holder.ChangeFeature(features[index]);
                holder.SceneObject.TransformModel.Position = GetCell(index).TransformModel.Position;
            }
        }

        /// <summary>
        /// The holders (HolderPoolSize of them, made once) fill the queue of ItemsCount cells; the rest
        /// wait in the pool. The cells before EverySpinTurnoverCount are the ones the next shift empties.
        /// </summary>
        protected virtual void InitializeFeatureHolderPool()
        {
            if (_holders == null)
                _holders = Enumerable.Range(0, FeatureConfig.HolderPoolSize).Select(GetHolder).ToList();
            FeatureQueue = new RandomFeatureQueue<TFeatureItem>(FeatureConfig.ItemsCount, FeatureConfig.EverySpinTurnoverCount);
            FeatureQueue.Initialize(_holders);
            _freeHolders.Clear();
            foreach (var holder in _holders.Skip(FeatureConfig.ItemsCount).Reverse())
                _freeHolders.Push(holder);
        }

        /// <summary>
        /// The holder of the item node with the given index, holding no feature yet.
        /// </summary>
        protected virtual IRandomFeatureHolder<TFeatureItem> GetHolder(int cellIndex)
        {
            return _holderFactory.Create(PanelNode.FindById<ControlNode>(string.Format(Names.ItemNamePattern, cellIndex)), default(TFeatureItem));
        }

        public virtual Task ShiftAsync(IList<TFeatureItem> incomingItems)
        {
            var actions = new List<AbstractIntervalAction>();
            for (var index = 0; index < incomingItems.Count; index++)
            {
                var leaving = FeatureQueue.Take(index);
                if (leaving != null)
                    actions.Add(new SequenceInterval(GetMovingAction(GetCell(index), EndPoint, 1, leaving),
                        new FuncIntervalAction(() => Release(leaving))));
            }

            actions.AddRange(FeatureQueue.Compress().Select(GetElementCompressAction));
            actions.AddRange(incomingItems.Select(EnqueueFeature));
            PlaySound(Names.MovingSoundName);
            return _actionLauncher.StartActionAsync(new ParallelInterval(actions));
        }

        /// <summary>
        /// Takes the first holder from ItemsStartIndex on that shows the triggered feature (the one at
        /// ItemsStartIndex when none does) out of its cell.
        /// </summary>
        public virtual Task<IRandomFeatureHolder<TFeatureItem>> TriggerAsync(RandomFeatureTriggerInfo<TFeatureItem> info, CancellationToken token)
        {
            var position = Enumerable.Range(FeatureQueue.ItemsStartIndex, FeatureQueue.MaxItemCount - FeatureQueue.ItemsStartIndex)
                .FirstOrDefault(i => FeatureQueue.Items[i] != null && Equals(FeatureQueue.Items[i].Feature, info.Feature), FeatureQueue.ItemsStartIndex);
            PlaySound(Names.TriggeringSoundName);
            return Task.FromResult(FeatureQueue.Take(position));
        }

        public virtual void Release(IRandomFeatureHolder<TFeatureItem> holder)
        {
            if (holder == null)
                return;
            holder.ChangeFeature(default(TFeatureItem));
            _freeHolders.Push(holder);
        }

        /// <summary>
        /// The holders close up towards the head, then a holder from the pool enters every free cell
        /// with the feature of that cell.
        /// </summary>
        public virtual Task RefillAsync(IList<TFeatureItem> features, CancellationToken token)
        {
            var actions = FeatureQueue.Compress().Select(GetElementCompressAction).ToList();
            for (var index = FeatureQueue.Items.Count(item => item != null); index < FeatureQueue.MaxItemCount && _freeHolders.Count > 0; index++)
            {
                var holder = _freeHolders.Pop();
                UpdateHolderOnRefill(holder, features, index);
                EnqueueHolder(holder, index);
                actions.Add(GetElementStartAction(index, holder));
            }

            return _actionLauncher.StartActionAsync(new ParallelInterval(actions), token);
        }

        protected virtual void UpdateHolderOnRefill(IRandomFeatureHolder<TFeatureItem> holder, IList<TFeatureItem> features, int index)
        {
            holder.ChangeFeature(index < features.Count ? features[index] : default(TFeatureItem));
        }

        protected virtual void EnqueueHolder(IRandomFeatureHolder<TFeatureItem> holder, int index)
        {
            FeatureQueue.Enqueue(holder);
        }

        /// <summary>
        /// A new holder enters its cell from the start point in FallDuration.
        /// </summary>
        protected virtual AbstractIntervalAction GetElementStartAction(int position, IRandomFeatureHolder<TFeatureItem> holder)
        {
            return Move(holder.SceneObject, StartPoint.TransformModel.Position, GetCell(position).TransformModel.Position, FeatureConfig.FallDuration);
        }

        /// <summary>
        /// The holder now at the move's target goes there from its old cell, one move duration a cell.
        /// </summary>
        protected virtual AbstractIntervalAction GetElementCompressAction(QueuePositionMove move)
        {
            return GetMovingAction(GetCell(move.Source), GetCell(move.Target), Math.Abs(move.Source - move.Target),
                FeatureQueue.Items[move.Target]);
        }

        protected virtual AbstractIntervalAction GetMovingAction(AbstractNode source, AbstractNode target, int turnoverCount, IRandomFeatureHolder<TFeatureItem> holder)
        {
            return Move(holder.SceneObject, source.TransformModel.Position, target.TransformModel.Position,
                FeatureConfig.SingleMoveDuration * turnoverCount);
        }

        private AbstractIntervalAction EnqueueFeature(TFeatureItem feature)
        {
            var holder = _freeHolders.Pop();
            var index = FeatureQueue.Items.Count(item => item != null);
            holder.ChangeFeature(feature);
            EnqueueHolder(holder, index);
            return GetElementStartAction(index, holder);
        }

        private static AbstractIntervalAction Move(ControlNode node, Vector2D from, Vector2D to, int duration)
        {
            var action = new InterpolateIntervalAction<Vector2D>
            {
                InterpolateFunction = Vector2D.LinearInterpolationDelegate,
                DurationInMilliseconds = duration,
                StartValue = from,
                EndValue = to
            };
            action.ValueChange += value => node.TransformModel.Position = value;
            return action;
        }

        private AbstractNode GetCell(int index) => PanelNode.FindById<AbstractNode>(string.Format(Names.CellNamePattern, index));

        private AbstractNode StartPoint => PanelNode.FindById<AbstractNode>(Names.StartPointName);

        private AbstractNode EndPoint => PanelNode.FindById<AbstractNode>(Names.EndPointName);

        private void PlaySound(string name) => PanelNode.FindById<SoundPlayerNode>(name).Play();
    }
}
