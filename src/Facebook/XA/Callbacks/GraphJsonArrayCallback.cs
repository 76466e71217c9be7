using System;
using Com.Facebook;
using Org.Json;

namespace Facebook.XA.Callbacks
{
    public class GraphJsonArrayCallback : GraphCallback<Tuple<JSONArray, GraphResponse>>, GraphRequest.IGraphJSONArrayCallback
    {
        public void OnCompleted(JSONArray jsonArray, GraphResponse response)
        {
            Complete(response, Tuple.Create(jsonArray, response));
        }
    }
}
