using Com.Facebook;

namespace Facebook.XA.Callbacks
{
    public class GraphResponseCallback : GraphCallback<GraphResponse>, GraphRequest.ICallback
    {
        public void OnCompleted(GraphResponse response)
        {
            Complete(response, response);
        }
    }
}
