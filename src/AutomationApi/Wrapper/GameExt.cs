/*
 * Runs work on the game's thread through ContextMarshaller.MarshalAsync and returns its outcome to
 * the calling thread as a Task via a TaskCompletionSource. An OperationCanceledException becomes a
 * canceled task and any other exception a faulted one, so an await on the result sees what the
 * work did.
 */
namespace AutomationApi.Wrapper
{
    using System;
    using Monosyne;
    using System.Threading.Tasks;

    internal static class GameExt
    {

        public static Task MarshalAsyncTask(this Game game, Func<Task> action)
        {
            var complition = new TaskCompletionSource<object>();
            ContextMarshaller.MarshalAsync(game, async () =>
            {
                try
                {
                    // The action is awaited, so the task completes only when all of the
                    // asynchronous work has finished, not at the action's first await.
                    await action();
                    complition.SetResult(null);
                }
                catch (OperationCanceledException)
                {
                    complition.SetCanceled();
                }
                catch (Exception e)
                {
                    complition.SetException(e);
                }
            });

            return complition.Task;
        }


        public static Task<T> MarshalAsyncTask<T>(this Game game, Func<T> action)
        {
            var complition = new TaskCompletionSource<T>();
            ContextMarshaller.MarshalAsync(game, () =>
            {
                try
                {
                    // In this synchronous overload the task completes as soon as action returns,
                    // carrying its result.
                    var result = action();
                    complition.SetResult(result);
                }
                catch (OperationCanceledException)
                {
                    complition.SetCanceled();
                }
                catch (Exception e)
                {
                    complition.SetException(e);
                }
            });

            return complition.Task;
        }
    }
}
