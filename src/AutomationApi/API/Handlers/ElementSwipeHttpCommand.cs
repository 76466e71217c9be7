/*
 * HTTP handler that swipes the element found by searchQuery in a named direction. A missing
 * searchQuery or direction, checked in that order, ends the request with status 400 and a message.
 * Otherwise the wrapper's swipe is awaited and OK with 200 is sent.
 */
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;
using Monosyne.Input;

namespace AutomationApi.API.Handlers
{
    class ElementSwipeHttpCommand : IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";
        private const string Direction = "direction";
        private const int ProblemWithRecievedDataRestCode = 400;

        private readonly ISceneWrapper _wrapper;

        public ElementSwipeHttpCommand(ISceneWrapper wrapper)
        {
            _wrapper = wrapper;
        }

        public async Task Handle(ITestContext context)
        {
            if (!context.Query.ContainsKey(SearchQuery))
            {
                context.SendAsJson("There is no SearchQuery in request", ProblemWithRecievedDataRestCode);
                return;
            }

            if (!context.Query.ContainsKey(Direction))
            {
                context.SendAsJson("There is no Direction in request", ProblemWithRecievedDataRestCode);
                return;
            }

            // Unknown direction names are passed on as SwipeDirection.Undefined rather than
            // rejected with 400.
            var direction = GetSwipeDirection(context.Query[Direction]);

            await _wrapper.ElementSwipe(context.Query[SearchQuery], direction);

            context.SendAsJson(ResponseUtils.Ok, 200);
        }

        /// <summary>
        /// Matches the four names ignoring case by upper-casing first; any other text maps to
        /// Undefined.
        /// </summary>
        private SwipeDirection GetSwipeDirection(string direction)
        {
            switch (direction.ToUpper())
            {
                case "LEFTTORIGHT":
                    return SwipeDirection.Right;
                case "RIGHTTOLEFT":
                    return SwipeDirection.Left;
                case "UPTOBOTTOM":
                    return SwipeDirection.Up;
                case "BOTTOMTOUP":
                    return SwipeDirection.Down;
                default:
                    return SwipeDirection.Undefined;
            }
        }
    }
}
