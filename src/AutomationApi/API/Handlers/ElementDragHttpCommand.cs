/*
 * HTTP handler that drags the element found by searchQuery in a named direction by a parsed
 * integer distance. Parameters are checked in the order searchQuery, direction, distance. The
 * first one that is missing or unparsable ends the request with status 400 and a text message;
 * otherwise the wrapper's drag is awaited and OK with 200 is sent.
 */
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;
using Monosyne.Input;

namespace AutomationApi.API.Handlers
{
    class ElementDragHttpCommand : IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";
        private const string Direction = "direction";
        private const string Distance = "distance";
        private const int ProblemWithRecievedDataRestCode = 400;

        private readonly ISceneWrapper _wrapper;

        public ElementDragHttpCommand(ISceneWrapper wrapper)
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

            if (!context.Query.ContainsKey(Distance))
            {
                context.SendAsJson("There is no Distance in request", ProblemWithRecievedDataRestCode);
                return;
            }

            int distance;


            // A non-integer value such as 12.5 or abc fails here and is echoed back in the 400
            // message.
            if (!int.TryParse(context.Query[Distance], out distance))
            {
                context.SendAsJson($"Distance could not be parsed ({context.Query[Distance]})",
                    ProblemWithRecievedDataRestCode);
                return;
            }


            // An unrecognised direction is not rejected; it reaches the wrapper as
            // SwipeDirection.Undefined.
            var direction = GetSwipeDirection(context.Query[Direction]);

            await _wrapper.ElementDrag(context.Query[SearchQuery], direction, distance);

            context.SendAsJson(ResponseUtils.Ok, 200);
        }

        /// <summary>
        /// Upper-cases first so that matching ignores case; leftToRight and LEFTTORIGHT both map to
        /// Right.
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
