/*
 * Places one animated overlay over each square block of identical special icons that lies on a win
 * line, and drives the overlays from the reel engine's animation events. After a spin result, Run
 * scans the grid for blocks, loads one scene per block and puts it in the stack_anim_pos
 * container. The overlay list and the block list stay aligned by index. A start event plays the
 * overlay whose block covers the entity's cell, a stop event stops one playing overlay, and on the
 * next spin request OnSpin takes the overlays out of the container.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using GameComponentExtensions = ReelsEngine.V2ToV3Migration.GameComponentExtensions;
using NodeExtensions = Monosyne.Ext.NodeExtensions;

namespace TelmeRia.Slot.Slot.Slot67
{
    /// <summary>
    /// Describes a square block of identical special icons. Reel holds the reel index and Line holds
    /// the row index, as filled by FindBigIcons. Size is the side length in cells.
    /// </summary>
    class BigIconData
    {
        public int Id;
        public int Size;
        public int Reel;
        public int Line;
        public bool IsAnimated;
    }

	class Slot67BigIconAnimationComponent : EnvironmentComponent, IRunnerComponent
    {
        protected IReelsConfig _reelConfig;

        protected AbstractNode _iconRendererObject;
        protected GraphicsSlotGame _gameScene;
        protected ResponseWrapper _responseWrapper;
        protected BaseReelsGame _reelsGame;

        protected GameComponent _scene;
        protected LoadContext _loadContext;

        protected Vector2D _iconSize;

        private Index _reelIndex;
        private Index _lineIndex;
        private Index _drawableIndex;

        private List<BigIconData> _bigIconsData = new List<BigIconData>();
        private List<ControlNode> _animatedObjects = new List<ControlNode>();        

        protected ContainerNode _bigIconAnimationPosition;
        protected readonly string _scenePathPattern;

        /// <summary>
        /// Icon ids that can form blocks; FindBigIcons ignores every other id. Unload empties this
        /// list.
        /// </summary>
        protected List<int> _specialIcons = new List<int> { 13, 14, 15, 16, 17 };

        private IResourceFactory _resourceFactory;

	    public Slot67BigIconAnimationComponent(string scenePathPattern)
	    {
	        _scenePathPattern = scenePathPattern;
	    }

        public override void ProcessEnvironment() 
		{
	        _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
	        _iconRendererObject = (AbstractNode) MachineEnvironment.IconRenderObject;
		}
		
        public override void Load(LoadContext context)
        {
			base.Load(context);
            _scene = context.Scene;
            _reelsGame = context.ReelsGame;
            _responseWrapper = context.ResponseWrapper;

            _gameScene = context.GameScene as GraphicsSlotGame;

            _loadContext = context;
            _resourceFactory = context.ResourceFactory;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            // The container that receives each overlay in BuildSpecialObjects and loses them again
            // in OnSpin.
            _bigIconAnimationPosition = GameComponentExtensions.FindById<ContainerNode>(_gameScene, "stack_anim_pos");
            if (_reelsGame != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
                if (_reelsGame.ReelEngine != null)
                {
                    // These component indexes let the event handlers read drawable, reel and line
                    // values directly from entities.
                    _drawableIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
                    _reelIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
                    _lineIndex = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
                    _reelsGame.ReelEngine.AnimationStarted += OnBigAnimationStarted;
                    _reelsGame.ReelEngine.AnimationStopped += OnBigAnimationStopped;
                }
            }

            if (_loadContext != null)
            {
                // The symbol size turns block grid positions into overlay positions.
                _iconSize = _loadContext.ReelsGame.ReelEngine.ReelConfig.SymbolSize;
            }
        }

        public override void Unsubscribe()
        {
            if (_reelsGame != null)
            {
                if (_reelsGame.ReelEngine != null)
                {
                    _reelsGame.ReelEngine.AnimationStarted -= OnBigAnimationStarted;
                    _reelsGame.ReelEngine.AnimationStopped -= OnBigAnimationStopped;
                }
                if (_reelsGame.GameLogic != null)
                {
                    _reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
                }
            }
            // Clearing the game reference makes a later Unsubscribe skip the detaching.
            _reelsGame = null;
            base.Unsubscribe();
        }

        public override void Unload(LoadContext context)
        {
            _scene = null;
            _responseWrapper = null;
            _gameScene = null;

			_reelConfig = null;
			_iconRendererObject = null;
            _bigIconAnimationPosition = null;

            _animatedObjects.Clear();
            _specialIcons.Clear();

            // Default indexes no longer point at engine components.
            _reelIndex = new Index();
            _lineIndex = new Index();
            _drawableIndex = new Index();

            base.Unload(context);
        }

        /// <summary>
        /// Plays the overlay for the block under the entity's cell. Both handlers ignore entities
        /// whose drawable index lies in 0 to 999; only negative or larger indexes continue.
        /// </summary>
        void OnBigAnimationStarted(Entity entity)
        {
            if(_animatedObjects.Count == 0)
            {
                return;
            }
            var currentIndex = entity.Get<int>(_drawableIndex);
            if(currentIndex >= 0 && currentIndex < 1000)
            {
                return;
            }
            var reel = entity.Get<int>(_reelIndex);
            var line = entity.Get<int>(_lineIndex);

            // The bounds are exclusive at Reel + Size and Line + Size, so only cells inside the
            // block match.
            var index = _bigIconsData.FindIndex(item => !item.IsAnimated && 
                                            item.Reel <= reel && item.Reel + item.Size > reel &&
                                            item.Line <= line && item.Line + item.Size > line);

            if(index < 0)
            {
                return;
            }

            // Marking the block keeps later start events from other cells of the same block from
            // posting play again.
            _bigIconsData[index].IsAnimated = true;
            NodeExtensions.PostStateMachineEventAsync(_animatedObjects[index],"play");

        }

        /// <summary>
        /// Stops the first block marked as playing, whichever cell the entity is in, so each
        /// qualifying stop event stops at most one overlay.
        /// </summary>
        void OnBigAnimationStopped(Entity entity)
        {
            if (_animatedObjects.Count == 0)
            {
                return;
            }

            var currentIndex = entity.Get<int>(_drawableIndex);
            if (currentIndex >= 0 && currentIndex < 1000)
            {
                return;
            }

            var index = _bigIconsData.FindIndex(item => item.IsAnimated);

            if (index < 0)
            {
                return;
            }

            _bigIconsData[index].IsAnimated = false;
            NodeExtensions.PostStateMachineEventAsync(_animatedObjects[index], "stop");
        }
        
        /// <summary>
        /// Runs when a spin request begins. It removes overlays from the container from last to
        /// first and drops them from the list; the block list stays until the next FindBigIcons
        /// clears it.
        /// </summary>
        protected virtual void OnSpin()
        {
            for(int i = _animatedObjects.Count; i > 0; --i)
            {
                _bigIconAnimationPosition.RemoveChild(_animatedObjects[i-1], ComponentRemoveMode.ByReparent);
                _animatedObjects.Remove(_animatedObjects[i-1]);
            }
        }

        public virtual void Run(Awaiter<bool> awaiter = null)
        {
            if(_responseWrapper == null)
            {
                return;
            }
            // No overlays are built for a spin without win lines or one that awards free spins.
            // OnSpin has already emptied the overlay list, so the event handlers then return
            // early.
            if(SpinResult.winLines.Count == 0 || SpinResult.freeSpins > 0)
            {
                return;
            }

            FindBigIcons(SpinResult.viewReels, SpinResult.winLines);
		    BuildSpecialObjects(_bigIconsData, _animatedObjects);
        }

		protected virtual void BuildSpecialObjects(List<BigIconData> iconsData, List<ControlNode> animObjects)
        {            
            // _animatedObjects is filled in the same order as _bigIconsData, so the event handlers
            // can look up an overlay by the data index. A scene that fails to load also drops its
            // data entry, keeping that pairing.
            for(int i = 0; i < iconsData.Count; ++i)
            {                
				// Loads a new scene for each block from the path BuildScenePath gives; a result
				// that is not a ControlNode counts as a failed load.
				var originalSceneIcon = _resourceFactory.Load<AbstractNode>(BuildScenePath(iconsData[i])) as ControlNode;
			    if (originalSceneIcon != null)
			    {
			        _bigIconAnimationPosition.AddChild(originalSceneIcon);
			        // Places the overlay in grid cells: x from the reel (Reel field) times symbol
			        // width, y from the row (Line field) times symbol height.
			        originalSceneIcon.TransformModel.Position = new Vector2D(_iconSize.X * iconsData[i].Reel,
			            _iconSize.Y * iconsData[i].Line);
			        originalSceneIcon.TransformModel.Scale *= new Vector2D(0.961f, 0.961f);
			        animObjects.Add(originalSceneIcon);
			    }
			    else
			    {
			        // Stepping i back keeps the loop on the entry that moved into this slot.
			        iconsData.RemoveAt(i);
			        --i;
			    }
            }
		}

        /// <summary>
        /// The pattern takes Id as {0} and Size as both {1} and {2}; for example "big_{0}_{1}x{2}"
        /// with Id 14 and Size 3 gives big_14_3x3.
        /// </summary>
        protected virtual string BuildScenePath(BigIconData data)
        {
			return string.Format (_scenePathPattern, data.Id, data.Size, data.Size);
        }

        /// <summary>
        /// Scans the reel grid for runs of special icons and records each block that touches a win
        /// line. viewReels is SpinResult's, indexed [row][reel], and every row must have the reel count
        /// of row 0.
        /// </summary>
        protected virtual void FindBigIcons(List<List<int>> viewReels, List<WinLineResult> winLines)
        {
            if(viewReels == null)
            {
                return;
            }

            // The container is not touched here; overlays leave it in OnSpin.
            _animatedObjects.Clear();
            _bigIconsData.Clear();
            // reelCount is the number of outer lists and lineCount the length of the first one.
            // halfLineCount equals lineCount and is the width used to unflatten win line indexes.
            var reelCount = viewReels.Count;
            var lineCount = viewReels[0].Count;
            var halfLineCount = lineCount;

            for(int reelI = 0; reelI < reelCount; ++reelI)
            {
                for(int lineI = 0; lineI < lineCount; ++lineI)
                {
                    if(_specialIcons.Contains(viewReels[reelI][lineI]))
                    {
                        var iconExist = false;
                        for(int i = 0; i < _bigIconsData.Count; ++i)
						{
							// A cell is skipped when a block already in _bigIconsData covers it,
							// and only blocks that touched a win line are in that list.
							if (_bigIconsData [i].Reel <= lineI 
								&& _bigIconsData [i].Reel + _bigIconsData [i].Size > lineI
								&& _bigIconsData [i].Line <= reelI 
								&& _bigIconsData [i].Line + _bigIconsData [i].Size > reelI)
							{
								iconExist = true;
							}
						}

                        if(! iconExist)
                        {
                            var bigIconData = new BigIconData();
                            bigIconData.Id = viewReels[reelI][lineI];
                            // The inner index becomes Reel and, further down, the outer index
                            // becomes Line.
                            bigIconData.Reel = lineI;
                            bigIconData.Size = 1;
                            var shifted = false;
                            // Grows the size along the first row, then walks later rows until one
                            // lacks the id in the start reel. It moves reelI to the block's last row,
                            // where the scan goes on.
                            for(int i = reelI; i < reelCount; ++i)
                            {
                                if(! shifted)
                                {
									for(int j = lineI + 1; j < lineCount; ++j)
									{
										if(bigIconData.Id == viewReels[i][j])
										{
											bigIconData.Size += 1;
										}
										else
										{
											shifted = true;
											bigIconData.Line = i;
											break;
										}
									}
									// Set again after the inner loop for the case where the row
									// matches up to its end and the inner loop never breaks.
									shifted = true;
									bigIconData.Line = i;
                                }

                                if(bigIconData.Id != viewReels[i][lineI])
                                {
                                    bigIconData.Line = i - bigIconData.Size;
                                    reelI = i - 1;
                                    break;
                                }
                            }
                            // Moves the reel cursor to the block's last reel. The loop's own ++lineI
                            // steps past the block.
                            lineI += bigIconData.Size - 1;

							// Accepts the block once if any icon of any win line lies inside it; a
							// block on no win line is dropped. break only leaves the current
							// line's icons. The Contains check compares by reference, since
							// BigIconData does not override Equals, and stops later lines from
							// adding the block twice.
							for (int i = 0; i < winLines.Count; ++i)
							{
								for (int j = 0; j < winLines[i].icons.Count; ++j)
								{
									// Win line icons are flat cell indexes, row * reels + reel.
									// With 5 reels, index 7 is row 1, reel 2 (lineIndex 2).
									var lineIndex = winLines[i].icons [j] % halfLineCount;
									var reelIndex = winLines[i].icons [j] / halfLineCount;

									if (bigIconData.Reel <= lineIndex 
										&& bigIconData.Reel + bigIconData.Size > lineIndex 
										&& bigIconData.Line <= reelIndex 
										&& bigIconData.Line + bigIconData.Size > reelIndex 
										&& !_bigIconsData.Contains(bigIconData))
									{
										_bigIconsData.Add (bigIconData);
										break;
									}
								}
							}
                        }
                    }
                }
            }
        }
	}
}
