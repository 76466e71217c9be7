using System.Threading.Tasks;

namespace Facebook.XA.Callbacks
{
    /// <summary>
    /// An SDK callback whose answer is awaited as a task.
    /// </summary>
    public interface IFacebookCallback<TResponse>
    {
        Task<TResponse> Result { get; }
    }
}
