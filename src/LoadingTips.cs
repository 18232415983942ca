/*
 * Holds a string-to-string table and round-trips it through a MyJson object stored under the key
 * "dict".
 */
using System.Collections.Generic;
using MyJson;

public class LoadingTips:VoBase
{
    public Dictionary<string,string> dict;

    public LoadingTips()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        // A null table is written as jsonNull() rather than left out, so the key is always
        // present.
        if (dict != null){
            JsonNode_Object node0 = new JsonNode_Object();
            foreach (KeyValuePair<string, string> item in dict){
                node0[item.Key] =new JsonNode_ValueString(item.Value);
            }
            node["dict"] = node0;
        }else{
            node["dict"] = jsonNull();
        }
        return node;
    }

    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        if(node.ContainsKey("dict") && node["dict"].IsNull() == false){
            JsonNode_Object node0 = node["dict"] as JsonNode_Object;
            // A fresh dictionary replaces the previous one whenever "dict" is present and
            // non-null; a missing or null key leaves it as it was. Assigning through the indexer
            // means a repeated key keeps its last value instead of throwing.
            dict = new Dictionary<string,string>();
            foreach (KeyValuePair<string, IJsonNode> item in node0){
				dict[item.Key]=(string)(item.Value as JsonNode_ValueString);
            }
        }
    }
}
