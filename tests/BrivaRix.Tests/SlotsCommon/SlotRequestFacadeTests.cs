/*
 * Checks how SlotRequestFacade retries and falls back. CallAndRepeatWhileFails runs the call again
 * after each Core.AppException and shows a modal popup from the screen factory every time.
 * SafeCall shows one popup on failure and returns default. DispatchProxy implements IScreenFactory
 * through BlankPopups, and Stage counts the modal popups, closing each one at once.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Machines;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using Xunit;
using ZALVETIA.Common.UserInterface.Factory;

namespace BrivaRix.Tests.SlotsCommon
{
    public class SlotRequestFacadeTests
    {
        /// <summary>Every popup the facade asks for is a blank one.</summary>
        public class BlankPopups : DispatchProxy
        {
            /// <summary>
            /// Builds Task.FromResult&lt;T&gt;(null) for the T of the called method's return type
            /// through reflection, so only methods returning a generic Task can be called on this
            /// proxy.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(method.ReturnType.GetGenericArguments()[0])
                    .Invoke(null, new object[] { null });
        }

        /// <summary>The stage and its screen, where the player closes each popup at once.</summary>
        private class Stage : IStageHolder, IStage, IViewContext
        {
            public int Popups;
            public IStage CurrentStage => this;
            public CancellationToken StageCancellationToken => CancellationToken.None;
            public IViewContext Screen => this;

            /// <summary>
            /// Counts each modal popup and closes it at once with default(T).
            /// </summary>
            public Task<T> ShowModalPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken,
                INodeShowingProcessorsBuilder builder = null)
            {
                Popups++;
                return Task.FromResult(default(T));
            }

            /// <summary>
            /// Throwing here makes the test fail if the facade shows a connection popup
            /// non-modally.
            /// </summary>
            public Task<T> ShowPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken) =>
                throw new InvalidOperationException("connection problems are shown modal");
        }

        [Fact]
        public async Task AFailedRequestIsRepeatedAfterThePopupAndASafeCallGivesDefault()
        {
            var stage = new Stage();
            var facade = new SlotRequestFacade(DispatchProxy.Create<IScreenFactory, BlankPopups>(), stage);
            var calls = 0;

            // calls goes 1, 2, 3: the first two attempts throw and the third returns 3. The two
            // failures plus SafeCall's one account for the three popups.
            var result = await facade.CallAndRepeatWhileFails(() => ++calls < 3 ? throw new Core.AppException("down") : Task.FromResult(calls), CancellationToken.None);
            var safe = await facade.SafeCall<int?>(() => throw new Core.AppException("down"), CancellationToken.None);

            Assert.Equal(3, result);
            Assert.Null(safe);
            Assert.Equal(3, stage.Popups);
        }
    }
}
