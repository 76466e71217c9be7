namespace AutomationApi.Wrapper
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Monosyne;
    using Monosyne.Input;
    using API.Dto;
    using API.Ext;
    using Navigator.Container;

    /// <inheritdoc/>
    ///
    /// <summary>Abstract implementation for <see cref="ISceneWrapper"/>.</summary>
    ///
    /// <remarks>Contains general logic independent from screen types. This class should be inherited 
    /// for each screen type. It must contain: constructor, getting of the context, creation root container.</remarks>
    ///

    internal abstract class AbstractGameWrapper : ISceneWrapper
    {
        private readonly API.ISceneDtoConverter _dtoConverter;

        private readonly Game _game;

        private readonly GestureSimulator _gestureSimulator;

        private readonly IGameComponentContainer _root;

        /// <summary>
        /// The scene root is wrapped once, with no parent, and every XPath query starts from that
        /// container.
        /// </summary>
        protected AbstractGameWrapper(Game game, object root, API.ISceneDtoConverter dtoConverter, IContainerFactory factory)
        {
            _game = game;
            _dtoConverter = dtoConverter;
            _root = factory.CreateGameComponentContainer(root, null);
            // Gestures are fed to the game platform's own touch panel.
            _gestureSimulator = new GestureSimulator(_game.Platform.TouchPanel);
        }

        #region ISceneWrapper

        public async Task ElementClick(string xpath)
        {
            // Selection, touch-area calculation and the tap all run inside the action queued to
            // the game through MarshalToGame.
            await MarshalToGame(() =>
            {
                var container = SelectOne(xpath);
                var frame = container.GetCoordinateSystem();
                var touch = GetTouchPositions(container, xpath, "Click");

                // The touch centre is truncated to whole pixels, so 10.7 becomes 10, before
                // translation to screen coordinates.
                var point = container.TranslatePointToScreen(new Point((int) touch.Center.X, (int) touch.Center.Y), frame);
                _gestureSimulator.Tap(point, point);
                // Tap completes synchronously, so an already finished task is returned.
                return Task.CompletedTask;
            });
        }

        public async Task ElementDrag(string xpath, SwipeDirection direction, int distance)
        {
            await MarshalToGame(async () =>
            {
                var container = SelectOne(xpath);

                var frame = container.GetCoordinateSystem();
                // distance is a percentage of the element's clipped touch area; 100 spans it
                // almost edge to edge.
                var touchHelper = GetTouchPositions(container, xpath, "Drag", distance);

                Vector2D down, up;
                // Press and release points lie on opposite edges of the clipped touch area.
                switch (direction)
                {
                    case SwipeDirection.Right:
                        down = touchHelper.Left;
                        up = touchHelper.Right;

                        break;
                    case SwipeDirection.Left:
                        down = touchHelper.Right;
                        up = touchHelper.Left;

                        break;
                    case SwipeDirection.Up:
                        down = touchHelper.Top;
                        up = touchHelper.Bottom;

                        break;
                    case SwipeDirection.Down:
                        down = touchHelper.Bottom;
                        up = touchHelper.Top;

                        break;
                    default:
                        // An undefined enum value throws inside the marshalled action, so it
                        // faults the returned task.
                        throw new TestApiException($"Wrong swipe direction {direction}");
                }

                var pointDown = container.TranslatePointToScreen(new Point((int) down.X, (int) down.Y), frame);
                var pointUp = container.TranslatePointToScreen(new Point((int) up.X, (int) up.Y), frame);

                // Awaiting here keeps the returned task pending until the drag's pauses and
                // release are done.
                await _gestureSimulator.Drag(pointDown, pointUp);
            });
        }

        public async Task ElementLongClick(string xpath)
        {
            await MarshalToGame(async () =>
            {
                var container = SelectOne(xpath);

                var frame = container.GetCoordinateSystem();
                var touch = GetTouchPositions(container, xpath, "LongClick");
                var point = container.TranslatePointToScreen(new Point((int) touch.Center.X, (int) touch.Center.Y), frame);
                await _gestureSimulator.LongTap(point, point);
            });
        }

        public async Task ElementSwipe(string xpath, SwipeDirection direction)
        {
            await MarshalToGame(async () =>
            {
                var container = SelectOne(xpath);

                // Swipes always use the default 100 percent distance.
                var touchPositions = GetTouchPositions(container, xpath, "Swipe");
                var frame = container.GetCoordinateSystem();

                Vector2D down, up;

                switch (direction)
                {
                    case SwipeDirection.Right:
                        down = touchPositions.Left;
                        up = touchPositions.Right;
                        break;
                    case SwipeDirection.Left:
                        down = touchPositions.Right;
                        up = touchPositions.Left;
                        break;
                    case SwipeDirection.Up:
                        down = touchPositions.Top;
                        up = touchPositions.Bottom;
                        break;
                    case SwipeDirection.Down:
                        down = touchPositions.Bottom;
                        up = touchPositions.Top;
                        break;
                    default:
                        throw new TestApiException($"Wrong swipe direction {direction}");
                }

                var pointDown = container.TranslatePointToScreen(new Point((int) down.X, (int) down.Y), frame);
                var pointUp = container.TranslatePointToScreen(new Point((int) up.X, (int) up.Y), frame);

                // Swipe issues its events without pauses.
                await _gestureSimulator.Swipe(pointDown, pointUp);
            });
        }

        public Task<List<SceneDto>> GetElements(string xpath)
        {
            // Unlike the gesture methods, any number of matches is accepted, including none.
            return _game.MarshalAsyncTask(() =>
            {
                var containers = _root.SelectByXPath(xpath);
                return _dtoConverter.Convert(containers);
            });
        }

        /// <summary>The method performs preparation and separation of threads using 
        /// <see cref="Monosyne.ContextMarshaller.MarshalAsync"/>. Gets the elements tree using <see cref="_dtoConverter"/>.</summary>
        /// <seealso cref="Monosyne.ContextMarshaller.MarshalAsync"/>
        /// <seealso cref="_dtoConverter"/>
        /// <returns>A task representing the asynchronous service response.</returns>
        ///
        /// <exception cref="OperationCanceledException">
        ///    The underlying <see cref="Task"/> scheduler is disposed.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     The underlying <see cref="Task"/> scheduler is in an invalid state.
        /// </exception>
        /// <remarks>AggregateException will not be thrown (like documentation for 
        ///                 <see cref="TaskScheduler.QueueTask" /> suggests), because the <see cref="Task.Wait"/> 
        ///                 is not called on base service thread.</remarks>

        public async Task<SceneDto> GetElemetsTree()
        {
            // Uses the synchronous overload of MarshalAsyncTask, so the conversion runs as one
            // delegate.
            return await _game.MarshalAsyncTask(() =>
            {
                // The whole tree from the root is converted in one action on the game side.
                return _dtoConverter.ConvertTree(_root);
            });

        }

        /// <summary>Sets the new text.</summary>
        ///
        /// <param name="xpath">The xpath.</param>
        /// <param name="text"> The text.</param>
        ///
        /// <returns>An asynchronous result.</returns>

        public async Task SetNewTextValue(string xpath, string text)
        {
            await MarshalToGame(() =>
            {
                // SelectOne throws unless exactly one element matches, which faults the returned
                // task.
                SelectOne(xpath).SetNewTextValue(text);
                return Task.CompletedTask;
            });
        }

        public async Task SetNewVisibleValue(string xpath, bool visible)
        {
            await MarshalToGame(() =>
            {
                SelectOne(xpath).SetNewVisibleValue(visible);
                return Task.CompletedTask;
            });
        }

        #endregion
        /// <summary>
        /// The method sends action to the game without waiting it to be ended in method calee thread.
        /// The action will be sent to the game and executed in game main thread.
        /// </summary>
        /// <seealso cref="Monosyne.ContextMarshaller.MarshalAsync"/>
        /// <param name="action"> The action that should be executed in the game main thread.</param>
        /// <returns>Asynchronous task.</returns>
        ///
        /// <exception cref="OperationCanceledException">
        ///    The underlying <see cref="Task"/> scheduler is disposed.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     The underlying <see cref="Task"/> scheduler is in an invalid state.
        /// </exception>
        ///<remarks>AggregateException will not be thrown (like documentation for 
        ///<see cref="TaskScheduler.QueueTask" /> suggests), because the <see cref="Task.Wait"/> 
        ///is not called on base service thread.</remarks>
        private Task MarshalToGame(Func<Task> action)
        {
            return _game.MarshalAsyncTask(action);
        }

        /// <summary>
        /// Builds edge and centre points from the element's touch area in world coordinates,
        /// clipped to its coordinate system. distance defaults to 100 percent.
        /// </summary>
        private TouchPositions GetTouchPositions(
            IGameComponentContainer container,
            string xpathForException,
            string callerName,
            int distance = 100)
        {
            var touchArea = container.TouchableArea;
            // An empty area throws before any geometry is computed, naming the xpath and the
            // gesture.
            if (touchArea.IsEmpty())
            {
                throw new EmptyTouchAreaException(xpathForException, callerName);
            }
            
            var absoluteTouchArea = container.CalculateLocalToWorld(touchArea);

            var truncatedTouchArea = new Rectangle();
            var rootRect = container.GetCoordinateSystem().ToRectangle();
            // Clipping keeps the computed points inside the coordinate system's rectangle even
            // when the element extends past it.
            Rectangle.Intersect(ref absoluteTouchArea, ref rootRect, ref truncatedTouchArea);

            return new TouchPositions(truncatedTouchArea, distance);
        }

        private IGameComponentContainer SelectOne(string xpath)
        {
            var containers = _root.SelectByXPath(xpath);
            // Zero and several matches both throw, with the count in the message.
            if (containers.Count != 1)
            {
                throw new ExpectedOneElementException(xpath, containers.Count);
            }

            return containers[0];
        }
    }
}
