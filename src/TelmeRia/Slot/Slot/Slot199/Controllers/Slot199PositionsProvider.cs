/*
 * Computes where overlay icons sit on a reel grid, where the position directly below p is p plus
 * the reel count. Each mapped icon type is either Static (mapping value of 1 or less) or Dynamic
 * (mapping value above 1); unmapped types are ignored. GetLandingPositions builds one model for
 * each newly landed icon whose position is not already covered by a dynamic created model.
 * GetMergeIconsPositions walks the dynamic positions in ascending order and grows models downward
 * through vertically adjacent positions, absorbing created models that still fit. Initialize must
 * be called before either method, because _reelCount drives all vertical stepping.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Slot.Slot199.Models;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    public class Slot199PositionsProvider : ITransformablePositionsProvider, ILandingPositionsProvider,
        IMergePositionsProvider
    {
        /// <summary>
        /// Maps a reel index to the height value given to new dynamic icon models on that reel.
        /// </summary>
        private readonly IReadOnlyDictionary<int, int> _reelsTransformationDictionary;

        private readonly ITransformationConfig _transformationConfig;

        /// <summary>
        /// Maps icon type to Static or Dynamic. It is filled once from the config in the
        /// constructor.
        /// </summary>
        private readonly IDictionary<int, TransformationType> _transformationMapping =
            new Dictionary<int, TransformationType>();

        private readonly IconPositionsModelComparer _iconPositionsModelComparer =
            new IconPositionsModelComparer();

        /// <summary>
        /// Stays zero until Initialize sets it from the reels config.
        /// </summary>
        private int _reelCount;

        public Slot199PositionsProvider(ITransformationConfig transformationConfig)
        {
            _transformationConfig = transformationConfig;

            _reelsTransformationDictionary = transformationConfig.TransformationIconsMapping;

            InitializeMappingDictionaries(transformationConfig.TransformationIconsTypeMapping);
        }

        public void Initialize(IReelsConfig reelsConfig)
        {
            _reelCount = reelsConfig.ReelCount;
        }

        /// <summary>
        /// The candidates are the dynamic created models that can still resize, plus the dynamic
        /// landing models. isNeedAddIconWithoutMerge also lets single-position models into the
        /// result.
        /// </summary>
        public IList<IconPositionsModel> GetMergeIconsPositions(IList<IconPositionsModel> landingIconPositionsModels,
            IDictionary<int, PositionState> positionsStates, IList<IconPositionsModel> createdPositionsModels,
            bool isNeedAddIconWithoutMerge)
        {
            var resizableCreatedPositions = createdPositionsModels
                .Select(p => p)
                .Where(p => p.IsCanBeResized && p.TransformationType == TransformationType.Dynamic)
                .ToList();

            var resizableLandingPositions = landingIconPositionsModels
                .Select(p => p)
                .Where(p => p.TransformationType == TransformationType.Dynamic)
                .ToList();

            var resizablePositions = new List<IconPositionsModel>();

            resizablePositions.AddRange(resizableCreatedPositions);
            resizablePositions.AddRange(resizableLandingPositions);

            var appliedPositions = new List<int>();
            var resultModels = new List<IconPositionsModel>();

            // Flattened and sorted ascending, so upper positions become seeds before the positions
            // below them.
            var positions = resizablePositions
                .Select(p => p.Positions)
                .SelectMany(i => i)
                .OrderBy(i => i)
                .ToList();

            foreach (var position in positions)
            {
                // Positions already absorbed by an earlier model's downward merge are skipped.
                if (appliedPositions.Contains(position))
                {
                    continue;
                }

                var positionState = positionsStates[position];
                var transformationDictIndex = _reelsTransformationDictionary[positionState.Reel];
                // The position's state is an icon type. Types missing from the mapping give None
                // and are skipped.
                var transformationType = GetTransformationType(positionState.State);

                if (transformationType == TransformationType.None)
                {
                    continue;
                }
                
                var currentCreatedIcon = resizableCreatedPositions.FirstOrDefault(p => p.Positions.Contains(position));
                // Starts from a clone of the created model that covers this position, or else from
                // a new single-position model built from this position's reel and line.
                var resultPositionModel = currentCreatedIcon != null ? currentCreatedIcon.Clone() :
                    new IconPositionsModel(positionState.Reel, positionState.Line, transformationType,
                        transformationDictIndex, position);

                var positionsToMerge = GetPositionsToMerge(resultPositionModel, positions);

                // Each step checks that the next position lies exactly one reel count below the
                // current one and stops at the first gap. With reelCount 5 and the list [3, 8,
                // 13], 3→8 and 8→13 pass. On the last element next equals current, so the check
                // fails and the loop ends. The list [3, 13] breaks at once, because 13 − 5 is 8,
                // not 3.
                for (var i = 0; i < positionsToMerge.Count; i++)
                {
                    var currentPosition = positionsToMerge[i];
                    var nextPosition = i < positionsToMerge.Count - 1 ? positionsToMerge[i + 1] : currentPosition;

                    if (currentPosition != nextPosition - _reelCount)
                    {
                        break;
                    }
                    
                    var currentCreatedPositionModel =
                        resizableCreatedPositions.FirstOrDefault(p => p.Positions.Contains(nextPosition));

                    // When the next position belongs to a created model, that whole model is
                    // merged in only if its position count fits in the remaining
                    // PositionsAmountToComplete; otherwise the merge stops.
                    if (currentCreatedPositionModel != null)
                    {
                        if (currentCreatedPositionModel.PositionsCount > 
                            resultPositionModel.PositionsAmountToComplete)
                        {
                            break;
                        }
                        
                        resultPositionModel.AddPositions(currentCreatedPositionModel.Positions.ToArray());
                        // Records every position of the grown model, including the seed, so later
                        // loop passes skip them.
                        appliedPositions.AddRange(resultPositionModel.Positions);
                    }
                    else
                    {
                        // A free position is appended only when the model can still resize;
                        // otherwise it is passed over and the loop goes on.
                        if (resultPositionModel.IsCanBeResized)
                        {
                            resultPositionModel.AddPosition(nextPosition);
                            appliedPositions.Add(nextPosition);
                        }
                    }
                }

                // Models that the comparer matches to a created model are not returned again.
                var isModelNotCreated = !resizableCreatedPositions.Contains(resultPositionModel, _iconPositionsModelComparer);
                
                // Multi-position models are always returned. Single-position models are returned
                // only when isNeedAddIconWithoutMerge is set.
                if (resultPositionModel.PositionsCount > 1 && isModelNotCreated)
                {
                    resultModels.Add(resultPositionModel);
                }
                else if (isNeedAddIconWithoutMerge && isModelNotCreated)
                {
                    resultModels.Add(resultPositionModel);
                }
            }
            
            return resultModels;
        }
        
        /// <summary>
        /// Returns, in ascending position order, one model per position not covered by a dynamic
        /// created model, for every position whose icon type is mapped.
        /// </summary>
        public IList<IconPositionsModel> GetLandingPositions(IDictionary<int, PositionState> positionsStates,
            IList<IconPositionsModel> createdPositionsModels)
        {
            var createdPositions = resultBuilder(createdPositionsModels);

            var unusedPositions = positionsStates.Keys
                .ToList()
                .Select(i => i)
                .Where(i => !createdPositions.Contains(i))
                .OrderBy(i => i)
                .ToList();

            var resultPositions = new List<IconPositionsModel>();

            foreach (var position in unusedPositions)
            {
                var currentPositionState = positionsStates[position];
                var transformationType = GetTransformationType(currentPositionState.State);

                if (transformationType == TransformationType.None)
                {
                    continue;
                }

                // Dynamic icons take their height from the reel mapping; static icons use the
                // config's StaticIconHeight.
                var height = transformationType == TransformationType.Dynamic
                    ? _reelsTransformationDictionary[currentPositionState.Reel]
                    : _transformationConfig.StaticIconHeight;

                var landingPosition = new IconPositionsModel(currentPositionState.Reel, currentPositionState.Line,
                    transformationType, height, position);

                // A landing model is new unless the comparer matches it to a created model. When a
                // match found through Equals has a different transformation type, the landing
                // model is still returned.
                if (!createdPositionsModels.Contains(landingPosition, _iconPositionsModelComparer))
                {
                    resultPositions.Add(landingPosition);
                }
                else
                {
                    var alreadyCreatedModel = createdPositionsModels
                        .FirstOrDefault(p => p.Equals(landingPosition));
                    
                    if (alreadyCreatedModel != null && 
                        alreadyCreatedModel.TransformationType != landingPosition.TransformationType)
                    {
                        resultPositions.Add(landingPosition);
                    }
                }
            }

            return resultPositions;

            // Only dynamic created models are collected here, so positions held by static created
            // models are still examined above.
            IList<int> resultBuilder(IList<IconPositionsModel> iconPositionModel) => iconPositionModel
                .Select(p => p)
                .Where(p => p.TransformationType == TransformationType.Dynamic)
                .Select(p => p.Positions)
                .SelectMany(i => i)
                .ToList();
        }

        private void InitializeMappingDictionaries(IReadOnlyDictionary<int, int> iconsTypeMapping)
        {
            foreach (var iconType in iconsTypeMapping.Keys)
            {
                // For example, a mapping value of 3 gives Dynamic, while 1 or 0 gives Static.
                // Dictionary keys are unique, so Add never meets a duplicate type.
                var transformationType = iconsTypeMapping[iconType] > 1
                    ? TransformationType.Dynamic
                    : TransformationType.Static;

                _transformationMapping.Add(iconType, transformationType);
            }
        }

        private TransformationType GetTransformationType(int drawableIndex)
        {
            return _transformationMapping.ContainsKey(drawableIndex)
                ? _transformationMapping[drawableIndex]
                : TransformationType.None;
        }

        /// <summary>
        /// Lists the tail and the next PositionsAmountToComplete positions below it, keeping only
        /// those present in positions, in that list's order. With tail 2, reelCount 5 and 2
        /// positions to complete, the candidates are 2, 7 and 12.
        /// </summary>
        private IList<int> GetPositionsToMerge(IconPositionsModel position, IList<int> positions)
        {
            var tailPosition = position.TailPosition;
            var positionsToMerge = new List<int> {tailPosition};

            var lastPosition = tailPosition;

            for (var i = 0; i < position.PositionsAmountToComplete; i++)
            {
                var nextPosition = lastPosition + _reelCount;

                positionsToMerge.Add(nextPosition);

                lastPosition = nextPosition;
            }

            return positions
                .Select(p => p)
                .Where(p => positionsToMerge.Contains(p))
                .ToList();
        }
    }
}
