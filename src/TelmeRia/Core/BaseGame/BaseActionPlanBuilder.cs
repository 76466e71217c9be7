/*
 * Builds the timed action trees for a reel round: starting the spin, stopping it with or without
 * anticipation, and showing wins as regular-line, bonus, scatter, free-spin or auto-spin
 * animations. Each public Build method returns an AbstractIntervalAction, usually a
 * SequenceInterval of FuncIntervalActions, delays and ActionPlans helpers, so nothing visible
 * happens until that action runs. Win builders first gather AnimationLinesDataItem batches of line
 * shapes, framed icons and wild reels. They then scan viewReels for wild runs that a win line
 * touches and queue paired start and stop actions on the wild activator. That scan can overwrite a
 * whole reel in the caller's viewReels with the wild id, and every later step reads the changed
 * grid.
 */
using ReelsEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Graphics.Primitives;
using Monosyne.Polyline;
using Monosyne.Utils.Converter;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// Win positions in Line.IconsIndexes are flat numbers, decoded as reel = value % reelCount and
    /// row = value / reelCount, while viewReels is indexed [reel][row]; with 5 reels, value 12 is
    /// reel 2, row 2.
    /// </summary>
    public class BaseActionPlanBuilder : AbstractActionPlanBuilder
    {
        /// <summary>
        /// Read once from the engine's reel config in the constructor and used for all flat-index
        /// decoding; later config changes are not picked up here.
        /// </summary>
        protected int reelCount;
        protected string animationName;
        protected ReelEngine Engine;
        protected ILineModel lineModel;
        protected IReelsLinesObject lineRenderer;
        /// <summary>
        /// Indexed in step with AnticipationIcons and AnticipationReels of the anticipation config;
        /// when null, stopping anticipator animations does nothing.
        /// </summary>
        protected IList<IReelAnimationActivator> anticipatorActivator;
        /// <summary>
        /// May be null, in which case the wild scans queue no wild animations and the stop-wild
        /// plan is a no-op.
        /// </summary>
        protected IReelAnimationActivator wildActivator;
        protected IReelAnimationActivator featureActivator;
        /// <summary>
        /// One shared instance that cuts icon frames out of a line's points in
        /// MakeExcludedLineDataItem.
        /// </summary>
        protected PolylineExcluder lineExcluder;

        /// <summary>
        /// Each entry's IconIndex is compared with draw ids in viewReels, and IsLong decides
        /// whether a reel-sized wild overwrites its whole reel.
        /// </summary>
        protected List<IconDescr> WildIcons;
        /// <summary>
        /// Supplies WildSize, compared against the number of icons on a reel, plus the position and
        /// index values handed to the wild activator.
        /// </summary>
        protected IWildEnumerator WildEnumerator;

        #region constructors

        public BaseActionPlanBuilder(ReelEngine engine,
                                     ILineModel lineModel,
            IReelsLinesObject lineRenderer,
                                     string animationName,
                                     IList<IReelAnimationActivator> anticipatorActivator,
                                     IReelAnimationActivator wildActivator,
                                     IReelAnimationActivator featureActivator,
                                     List<IconDescr> wildIcons,
                                     IWildEnumerator wildEnumerator)
        {
            this.Engine = engine;
            this.reelCount = engine.ReelConfig.ReelCount;
            this.lineModel = lineModel;
            this.lineRenderer = lineRenderer;
            this.animationName = animationName;
            this.anticipatorActivator = anticipatorActivator;
            this.wildActivator = wildActivator;
            this.featureActivator = featureActivator;
            WildIcons = wildIcons;
            WildEnumerator = wildEnumerator;
            lineExcluder = new PolylineExcluder();
        }

        #endregion

        /// <summary>
        /// Runs strictly in order: leftover wild and anticipator animations are stopped and lines
        /// cleared before the looping spin sound starts and the reels accelerate, with speed
        /// applied only on the vertical axis as (0, SpinSpeed).
        /// </summary>
        public virtual AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            return new SequenceInterval(
                BuildStopWildPlan(),
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
                ActionPlans.Spin.SpinStart(Engine, config.SpinStartDelay, new Vector2D(0, (float)config.SpinSpeed), config.AccelerationDuration)
                );
        }

        public virtual AbstractIntervalAction BuildStopWildPlan()
        {
            // The null check runs when the action executes, not when the plan is built.
            return new FuncIntervalAction(() =>
            {
                wildActivator?.Deinitialize();
            });
        }

        /// <summary>
        /// Because this is a sequence, the start-spin loop fades out only after the regular stop
        /// action has finished.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceInterval(
                    ActionPlans.Spin.RegularSpinStop(Engine, config.SpinStopDelay, viewReels, sounds),
                    ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
                );
        }

        /// <summary>
        /// Same shape as the regular stop plan, but the stop step receives the anticipator
        /// activators and anticipation config, and the spin-sound fade still waits for it to
        /// finish.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceInterval(new List<AbstractIntervalAction>()
                                 {
                                     ActionPlans.Spin.AnticipationSpinStop(Engine, viewReels, config, spinConfig,
                                         anticipatorActivator, sounds),
                                     ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
                                 });
        }

        /// <summary>
        /// For every reel and every anticipation slot i, stops anticipator i on that reel when
        /// AnticipationReels[i] lists it; with AnticipationReels[0] = {2,3,4}, activator 0 gets
        /// Stop for reels 2, 3 and 4 only.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatorAnimations(IAnticipationConfig config)
        {
            return new FuncIntervalAction(delegate
            {
                if (anticipatorActivator != null)
                {
                    // Uses the engine's current reel count rather than the cached reelCount field.
                    for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
                    {
                        for (var i = 0; i < config.AnticipationIcons.Length; i++)
                        {
                            if (Array.IndexOf(config.AnticipationReels[i], reel) != -1)
                            {
                                anticipatorActivator[i].Stop(reel, i, -1, config.AnticipationIcons[i]);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Zero-length placeholder that the sequence builders run between the wild start actions
        /// and the line animation; subclasses override it to insert an extra step.
        /// </summary>
        protected virtual AbstractIntervalAction BuildAnimationBeforeLinesPlay()
        {
            return new EmptyIntervalAction(0.0f);
        }

        /// <summary>
        /// A reel-filling wild gets a frame around the whole reel, anything else a frame around the
        /// single symbol at flat position icon; the tuple pairs the drawable frame with the points
        /// used for line exclusion.
        /// </summary>
        protected virtual Tuple<ColoringLine, PolylinePoints> GetBoundParams(bool isWildFulSize, int reelIndex, int icon, int drawId)
        {
            if (isWildFulSize)
            {
                return new Tuple<ColoringLine, PolylinePoints>(lineModel.GetReelBoundLine(reelIndex, icon), lineModel.GetReelBoundLineData(reelIndex, icon));
            }
            return new Tuple<ColoringLine, PolylinePoints>(lineModel.GetSymbolBoundLine(icon), lineModel.GetSymbolBoundLineData(icon));
        }

        /// <summary>
        /// Builds one batch for a single win line: a colored frame and icon entry for every winning
        /// cell, plus the line itself with all those frames cut out of it.
        /// </summary>
        protected virtual AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var item = new AnimationLinesDataItem();

            // Line.LineIndex is 1-based here; callers only pass lines whose LineIndex is not 0.
            var lineIndex = winLine.LineIndex - 1; //0 win line id to minus 1

            var data = lineModel.GetLineData(lineIndex);
            // The first vertex's color and the line's width are copied so the frames and the cut
            // line look like the original line.
            var color = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;

            var width = lineModel.GetLine(lineIndex).Line.Width;

            foreach (var value in winLine.IconsIndexes)
            {
                // With reelCount 5, value 7 gives reel 2, row 1.
                var iReel = value % reelCount;
                var iLine = value / reelCount;

                var drawId = GetDrawId(viewReels, iReel, iLine);
                var countIconOnReel = viewReels[iReel].Count;
                // A cell counts as a full-size wild only when it holds the requested wild id and
                // the reel height equals WildSize, so a wild covering part of its reel is framed
                // as a single symbol.
                var isWild = drawId == wildIconIndex && WildEnumerator.WildSize == countIconOnReel;

                // The last flag is false only for a full-size wild cell.
                item.IconsBatch.Add(new IconIndex(iReel, iLine, drawId, !isWild));

                var lineParams = GetBoundParams(isWild, iReel, value, drawId);
                // The frame is recolored to the win line's color before it is cloned into the
                // batch.
                lineParams.Item1.Color = color;

                // Exclusion accumulates: each pass cuts from the already-cut points, so after the
                // loop data is the line minus every frame on it.
                data = lineExcluder.Exclude(data, lineParams.Item2);
                item.LinesBatch.Add(lineParams.Item1.Clone());
            }

            // The remaining points become a new white polyline with the original width, drawn
            // after the frames.
            item.LinesBatch.Add(new ColoringLine(Color.White,
                            new Polyline(data.Points, width, false)));

            return item;
        }

        /// <summary>
        /// Override point for how a cell's draw id is read; the default is a plain [reel][row]
        /// lookup.
        /// </summary>
        protected virtual int GetDrawId(List<List<int>> viewReels, int reelIndex, int lineIndex)
        {
            return viewReels[reelIndex][lineIndex];
        }

        /// <summary>
        /// Returns true on the first win-line cell that lies on the given reel at a row in
        /// wildIndxes; with reelCount 5 and wildIndxes {1,2}, cell 12 (reel 2, row 2) matches reel
        /// 2.
        /// </summary>
        protected virtual bool ContainsReel(List<Line> winLines, List<List<int>> viewReels, int reel,
                                            List<int> wildIndxes)
        {
            foreach (var winLine in winLines)
            {
                foreach (var value in winLine.IconsIndexes)
                {
                    var iReel = value % reelCount;
                    var iLine = value / reelCount;

                    if (iReel == reel && wildIndxes.Contains(iLine))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Collects all line shapes into the first item, scans for wild runs touched by a win, then
        /// adds one frame-excluded item per win line and plays them through
        /// MakeRegularLineSequenceActions.
        /// </summary>
        public virtual AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();

            foreach (var winLine in winLines)
            {
                // LineIndex 0 has no line shape in the model and is skipped here and in the second
                // pass.
                if (winLine.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }
            data.Add(item);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            var wildReels = new List<int>();

            // The outer variable line walks the entries of viewReels (reels, as
            // viewReels[reel][row] is used elsewhere), and reel walks positions within that entry.
            for (var line = 0; line < viewReels.Count; line++)
            {
                foreach (var wildIcon in WildIcons)
                {
                    for (var reel = 0; reel < viewReels[line].Count; reel++)
                    {
                        var iReel = reel;
                        var wild = wildIcon.IconIndex;
                        // At position 0 prevDrawId is -1, so the top cell always counts as the
                        // start of a run.
                        var prevReel = reel > 0 ? reel - 1 : reel;
                        var drawId = viewReels[line][iReel];
                        var prevDrawId = iReel != prevReel ? viewReels[line][prevReel] : -1;
                        var countOnReels = viewReels[line].Count;
                        // Length of the unbroken wild run starting at this position; for a reel
                        // [3, W, W] at position 1 it is 2.
                        var wildCounts = viewReels[line].GetRange(iReel, countOnReels - iReel).TakeWhile(p => p == wild)
                                                        .ToList();
                        var wildIndexes = GetWildIndexes(iReel, countOnReels); // iReel..countOnReels - 1
                        var wildCount = wildCounts.Count();

                        // Fires once per wild run: the cell holds the wild, differs from the cell
                        // above, a win line touches the reel at this or a lower position, and an
                        // activator exists. For [3, W, W] it fires at position 1 and not at
                        // position 2.
                        if (iReel != -1 && ContainsReel(winLines, viewReels, line, wildIndexes) && drawId != prevDrawId && drawId == wildIcon.IconIndex && wildActivator != null)
                        {
                            var closeReel = line;
                            var wildPosition = WildEnumerator.GetIconPosition(reel, wildCount);
                            var wildIndex = WildEnumerator.GetIconIndex(wildIcon.IconIndex, line, viewReels);
                            // When the reel height equals WildSize and the wild is not long, the
                            // whole reel in the caller's grid becomes the wild id; later cells
                            // then equal the cell above and start no new run, and
                            // MakeExcludedLineDataItem sees a full-size wild.
                            if (WildEnumerator.WildSize == countOnReels && !wildIcon.IsLong)
                            {
                                for (var i = 0; i < viewReels[closeReel].Count; i++)
                                {
                                    viewReels[line][i] = wildIcon.IconIndex;
                                }
                            }
                            // A reel can be added more than once when it holds several runs or
                            // matches several wild icons.
                            wildReels.Add(line);
                            InsertWildAnimations(viewReels, startWilds, stopWilds, item, closeReel, wildPosition, wildIndex, iReel);
                            // The wild cell is flagged on the first item, alongside the line
                            // shapes.
                            item.IconsBatch.Add(new IconIndex(line, reel, wild, true));
                        }
                    }
                }
            }

            // Builds one excluded item per nonzero win line, passing a wild id when any of its
            // cells holds a wild after the reel fill above.
            foreach (var winLine in winLines)
            {
                var contatinsItems = new List<Line>();
                if (winLine.LineIndex != 0)
                {
                    foreach (var iconDescr in WildIcons)
                    {
                        foreach (var value in winLine.IconsIndexes)
                        {
                            var iReel = value % reelCount;
                            var iLine = value / reelCount;

                            // The contatinsItems check limits each win line to one item even when
                            // several cells or wild icons match; the first matching wild in
                            // WildIcons order is used.
                            if (viewReels[iReel][iLine] == iconDescr.IconIndex && !contatinsItems.Contains(winLine))
                            {
                                item = MakeExcludedLineDataItem(winLine, viewReels, iconDescr.IconIndex);
                                data.Add(item);
                                contatinsItems.Add(winLine);
                            }
                        }
                    }
                    if (!contatinsItems.Contains(winLine))
                    {
                        item = MakeExcludedLineDataItem(winLine, viewReels);
                        data.Add(item);
                    }
                }
            }

            // Every item, including the line-shape item, gets the full list of wild reels.
            for (int i = 0; i < data.Count; i++)
            {
                data[i].Wilds.AddRange(wildReels);
            }
            return new SequenceInterval(MakeRegularLineSequenceActions(viewReels, startWilds, stopWilds, data,
                                                              config, sounds, config.BlinkIterations));
        }
        /// <summary>
        /// Runs after each wild's start action and its delay; the default does nothing.
        /// </summary>
        protected virtual void StartAdditionalWildAnimation(List<List<int>> viewReels)
        { }

        /// <summary>
        /// Splits the win into a batch of all line shapes and a batch of yellow-framed icons taken
        /// from win lines whose first cell has draw id 0, then plays both without wild animations.
        /// </summary>
        public virtual AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();
            var scatterIcons = new List<int>();

            foreach (var winLine in winLines)
            {
                // Only the first cell of each line is checked; FirstOrDefault on an empty
                // IconsIndexes yields 0, which adds no positions.
                var stat = winLine.IconsIndexes.Select(p =>
                {
                    var drawId = viewReels[p % reelCount][p / reelCount];
                    return drawId == 0 ? drawId : -1;
                }).FirstOrDefault();
                if (stat == 0)
                {
                    scatterIcons.AddRange(winLine.IconsIndexes);
                }
                if (winLine.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }

            data.Add(item);
            // A fresh item holds the yellow frames so they animate as a separate batch from the
            // lines.
            item = new AnimationLinesDataItem();

            foreach (var icon in scatterIcons)
            {
                item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(icon).Line));
                var reelNum = icon % reelCount;
                var lineNum = icon / reelCount;
                var id = viewReels[reelNum][lineNum];
                item.IconsBatch.Add(new IconIndex(reelNum, lineNum, id, true));
            }
            data.Add(item);

            // Empty start and stop lists mean no wild activator calls in this presentation.
            return new SequenceInterval(MakeCustomSequenceActions(viewReels, new List<AbstractIntervalAction>(),
                                                                      new List<AbstractIntervalAction>(),
                                                                      data, config, sounds,
                                                                      config.BlinkIterations));
        }

        /// <summary>
        /// Shows line shapes with wild animations, then a separate batch of yellow frames around
        /// the positions of the first LineIndex 0 win.
        /// </summary>
        public virtual AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();

            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }
            data.Add(item);

            List<int> scatterIcons = null;
            for (int i = 0; i < winLines.Count; i++)
            {
                // Only the first LineIndex 0 entry is used; its IconsIndexes list is referenced,
                // not copied.
                if (winLines[i].LineIndex == 0)
                {
                    scatterIcons = winLines[i].IconsIndexes;
                    break;
                }
            }
            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            // Wild cells and wild reels go onto the line-shape item, which is data[0].
            BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, item);

            item = new AnimationLinesDataItem();
            // When no LineIndex 0 win exists, an empty item is still added.
            if (scatterIcons != null)
            {
                foreach (var icon in scatterIcons)
                {
                    item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(icon).Line));
                    var reelNum = icon % reelCount;
                    var lineNum = icon / reelCount;
                    var id = viewReels[reelNum][lineNum];
                    item.IconsBatch.Add(new IconIndex(reelNum, lineNum, id, true));
                }
            }
            data.Add(item);
            return new SequenceInterval(MakeScatterSequenceActions(viewReels, config, sounds, startWilds,
                                                                      stopWilds, data));
        }

        /// <summary>
        /// Override point for the scatter ordering; the default plays it like the bonus
        /// presentation, with the given wild lists.
        /// </summary>
        protected virtual List<AbstractIntervalAction> MakeScatterSequenceActions(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds,
                                                  List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesData data)
        {
            return MakeCustomSequenceActions(viewReels, startWilds, stopWilds, data, config, sounds,
                                             config.BlinkIterations);
        }

        /// <summary>
        /// Same batches as the auto-spin plan, but blinks config.BlinkIterations times and plays
        /// the win sound around the line animation.
        /// </summary>
        public virtual AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // When the gate fails, the plan is only a NoWinDelay pause.
            if (!CheckWinLinesEnabled(winLines, viewReels))
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }

            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();
            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }
            data.Add(item);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, item);
            return new SequenceInterval(MakeSequenceActions(viewReels, startWilds, stopWilds, data, config,
                                                            sounds, config.BlinkIterations));
        }

        /// <summary>
        /// Identical to the free-spin plan except the lines blink exactly once.
        /// </summary>
        public virtual AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (!CheckWinLinesEnabled(winLines, viewReels))
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }

            var data = new AnimationLinesData();
            var item = new AnimationLinesDataItem();
            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
            }
            data.Add(item);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            BuildWildAnimations(viewReels, winLines, data, startWilds, stopWilds, item);
            return new SequenceInterval(MakeSequenceActions(viewReels, startWilds, stopWilds, data, config,
                                                            sounds, 1));
        }

        /// <summary>
        /// Picks the anticipated stop when the spin config enables anticipation, otherwise the
        /// regular stop.
        /// </summary>
        public virtual AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            if (spinConfig.UseAnticipation)
            {
                return BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
            }
            return BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);
        }

        /// <summary>
        /// Override point for the free-spin stop; by default it behaves like any other stop.
        /// </summary>
        public virtual AbstractIntervalAction StopFreeSpinBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return CheckAnticipationsBehavior(viewReels, anticipationConfig, spinConfig, sounds);
        }

        /// <summary>
        /// Same wild-run scan as in BuildRegularLineAnimation, including the whole-reel overwrite
        /// of viewReels, but wild reels are recorded only on data[0].
        /// </summary>
        protected virtual void BuildWildAnimations(List<List<int>> viewReels, List<Line> winLines, AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesDataItem item)
        {
            for (int line = 0; line < viewReels.Count; line++)
            {
                foreach (var wildIcon in WildIcons)
                {
                    for (var reel = 0; reel < viewReels[line].Count; reel++)
                    {
                        var iReel = reel;
                        var wild = wildIcon.IconIndex;
                        var prevReel = reel > 0 ? reel - 1 : reel;
                        var drawId = viewReels[line][iReel];
                        var prevDrawId = iReel != prevReel ? viewReels[line][prevReel] : -1;
                        var countOnReels = viewReels[line].Count;
                        var wildCounts = viewReels[line].GetRange(iReel, countOnReels - iReel).TakeWhile(p => p == wild)
                                                        .ToList();
                        var wildIndexes = GetWildIndexes(iReel, countOnReels); // iReel..countOnReels - 1
                        var wildCount = wildCounts.Count();

                        if (iReel != -1 && ContainsReel(winLines, viewReels, line, wildIndexes) && drawId != prevDrawId && drawId == wildIcon.IconIndex && wildActivator != null)
                        {
                            var closeReel = line;
                            var wildPosition = WildEnumerator.GetIconPosition(reel, wildCount);
                            var wildIndex = WildEnumerator.GetIconIndex(wildIcon.IconIndex, line, viewReels);
                            if (WildEnumerator.WildSize == countOnReels && !wildIcon.IsLong)
                            {
                                for (var i = 0; i < viewReels[closeReel].Count; i++)
                                {
                                    viewReels[line][i] = wildIcon.IconIndex;
                                }
                            }
                            // Callers add the line-shape item first, so data[0] is the same object
                            // as item.
                            data[0].Wilds.Add(line);
                            InsertWildAnimations(viewReels, startWilds, stopWilds, item, closeReel, wildPosition,
                                                 wildIndex, iReel);
                            item.IconsBatch.Add(new IconIndex(line, reel, wild, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the shared lists a start, a wait for its animation length and the extra-wild
        /// hook, plus the matching stop; the last argument receives the run's starting position in
        /// the reel.
        /// </summary>
        protected virtual void InsertWildAnimations(List<List<int>> viewReels, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds,
                                            AnimationLinesDataItem item, int closureReel, int wildPosition,
                                            int wildIndex, int lineIndex)
        {
            startWilds.Add(new FuncIntervalAction(() =>
            {
                wildActivator.Start(closureReel, wildPosition, wildIndex, lineIndex);
            }));
            // The duration is read while the plan is built, so wildActivator must be non-null
            // here; both callers check it before calling.
            startWilds.Add(ActionPlans.Delay(wildActivator.AnimationDuration(closureReel, wildPosition, wildIndex, lineIndex)));
            startWilds.Add(new FuncIntervalAction(() =>
            {
                StartAdditionalWildAnimation(viewReels);
            }));
            stopWilds.Add(new FuncIntervalAction(() =>
            {
                wildActivator.Stop(closureReel, wildPosition, wildIndex, lineIndex);
            }));
        }

        /// <summary>
        /// Returns rows lineIndex through lineCount - 1; (1, 3) gives {1, 2}, and lineIndex equal
        /// to lineCount gives an empty list.
        /// </summary>
        protected virtual List<int> GetWildIndexes(int lineIndex, int lineCount)
        {
            return Enumerable.Range(lineIndex, lineCount - lineIndex).ToList();
        }

        /// <summary>
        /// Override point that gates free-spin and auto-spin presentations; the default passes
        /// whenever there is at least one win line.
        /// </summary>
        protected virtual bool CheckWinLinesEnabled(List<Line> winLines, List<List<int>> viewReels)
        {
            return winLines.Count > 0;
        }

        /// <summary>
        /// Order: wild starts, the pre-lines hook, the win sound, the line animation, wild stops,
        /// then the win sound is stopped.
        /// </summary>
        protected virtual List<AbstractIntervalAction> MakeSequenceActions(List<List<int>> viewReels,
                                                   List<AbstractIntervalAction> startWilds,
                                                   List<AbstractIntervalAction> stopWilds,
                                                   AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            return new List<AbstractIntervalAction>()
                   {
                       new ParallelInterval(startWilds),
                       BuildAnimationBeforeLinesPlay(),
                       ActionPlans.Sounds.Play(sounds.GetWinSound()),
                       ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName,
                                                  config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                       new ParallelInterval(stopWilds),
                       ActionPlans.Sounds.Stop(sounds.GetWinSound())
                   };
        }

        /// <summary>
        /// Stops the start-spin sound first, then runs wild starts and the pre-lines hook, plays
        /// the line animation and its per-line sound together, and ends with wild stops.
        /// </summary>
        protected virtual List<AbstractIntervalAction> MakeCustomSequenceActions(List<List<int>> viewReels,
                                                                                 List<AbstractIntervalAction> startWilds,
                                                                                 List<AbstractIntervalAction> stopWilds,
                                                                                 AnimationLinesData data, 
                                                                                 ISpinConfig config,
                                                                                 IReelSoundModel sounds,
                                                                                 int blinkIterations)
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            actions.Add(new ParallelInterval(startWilds));
            actions.Add(BuildAnimationBeforeLinesPlay());
            actions.Add(new ParallelInterval(
                            new [] {
                ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName,
                                           config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, 
                WildIcons, WildEnumerator, viewReels, wildActivator) 
                }
                            ));
            actions.Add(new ParallelInterval(stopWilds));
            return actions;
        }

        /// <summary>
        /// Like MakeCustomSequenceActions but without stopping the start-spin sound, and with the
        /// line animation wrapped in its own ParallelInterval.
        /// </summary>
        protected virtual List<AbstractIntervalAction> MakeRegularLineSequenceActions(List<List<int>> viewReels,
                                                   List<AbstractIntervalAction> startWilds,
                                                   List<AbstractIntervalAction> stopWilds,
                                                   AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(new ParallelInterval(startWilds));
            actions.Add(BuildAnimationBeforeLinesPlay());
            actions.Add(new ParallelInterval(
                new []
                {
                new ParallelInterval( new []
                {
                    ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, data, animationName,
                            config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)
                }),
                ActionPlans.Sounds.StartLineSound(Engine, data, animationName, config.BlinkDuration, blinkIterations, sounds, 
                WildIcons, WildEnumerator, viewReels, wildActivator) 
                }
                            ));
            actions.Add(new ParallelInterval(stopWilds));
            return actions;
        }
    }
}
