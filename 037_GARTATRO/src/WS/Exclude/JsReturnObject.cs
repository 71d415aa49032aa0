using System.Collections.Generic;
using Newtonsoft.Json;

namespace GARTATRO.WS.Exclude
{
    /// <summary>
    /// The JSON answer of the action pages. The scripts read Error (bool), Emsg (the message, or a
    /// value such as a new ticket's id), ErrorType ("known" when Emsg may be shown as it is),
    /// AddedRows (table rows, each an array of cell strings), Action and ReturnValues.
    /// </summary>
    public class JsReturnObject
    {
        public bool Error;
        public string Emsg = "";
        public string ErrorType = "";
        public string Action = "";
        public List<string[]> AddedRows = new List<string[]>();
        public Dictionary<string, object> ReturnValues = new Dictionary<string, object>();
        // Read by the knowledgebase page's callbacks; left out of the answer when not set.
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ArticleID, CatID;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMessage;

        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
