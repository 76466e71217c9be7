using System;
using Com.Facebook;
using Org.Json;

namespace Facebook.XA.Callbacks
{
    public class GraphJsonObjectCallback : GraphCallback<Tuple<JSONObject, GraphResponse>>, GraphRequest.IGraphJSONObjectCallback
    {
        public void OnCompleted(JSONObject jsonObject, GraphResponse response)
        {
            Complete(response, Tuple.Create(jsonObject, response));
        }
    }
}
