/*
 * HTTP handler that edits the element found by searchQuery. It sets the text when newTextValue is
 * present and the visibility when newVisibleValue is present, then replies OK with 200. Without
 * searchQuery it answers 400; with neither value it changes nothing but still replies OK.
 */
using System;
using System.Threading.Tasks;
using HttpServer.HttpCommands;
using AutomationApi.Wrapper;
using HttpServer.Response;

namespace AutomationApi.API.Handlers
{
    class PathchElementHttpCommand : IHttpCommandHandler
    {
        private const string SearchQuery = "searchQuery";
        private const string NewVisibleValue = "newVisibleValue";
        private const string NewTextValue = "newTextValue";
        private const int ProblemWithRecievedDataRestCode = 400;

        private readonly ISceneWrapper _wrapper;

        public PathchElementHttpCommand(ISceneWrapper wrapper)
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

            // Text is applied before the visible value is parsed, so a bad newVisibleValue leaves
            // the new text in place while the reply is 400.
            if (context.Query.ContainsKey(NewTextValue))
                await _wrapper.SetNewTextValue(context.Query[SearchQuery], context.Query[NewTextValue]);

            if (context.Query.ContainsKey(NewVisibleValue))
            {
                bool newVisibleValue = false;
                try
                {
                    // bool.Parse accepts true or false in any case, with surrounding whitespace;
                    // anything else throws FormatException, whose message becomes the 400 body.
                    newVisibleValue = bool.Parse(context.Query[NewVisibleValue]);
                }
                catch (FormatException ex)
                {
                    context.SendAsJson(ex.Message, ProblemWithRecievedDataRestCode);
                    return;
                }
                catch (NullReferenceException ex)
                {
                    context.SendAsJson(ex.Message, ProblemWithRecievedDataRestCode);
                    return;
                }

                await _wrapper.SetNewVisibleValue(context.Query[SearchQuery], newVisibleValue);
            }
            context.SendAsJson(ResponseUtils.Ok, 200);
        }
    }
}
