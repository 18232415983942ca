/*
 * Holds a string-keyed map of CongfigItem entries and round-trips it through a MyJson object under
 * "dict", with each entry serialized by CongfigItem itself.
 */
using System.Collections.Generic;
using MyJson;

public class GameServerOther:VoBase
{
    public Dictionary<string,CongfigItem> dict;

    public GameServerOther()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        if (dict != null){
            JsonNode_Object node0 = new JsonNode_Object();
            foreach (KeyValuePair<string, CongfigItem> item in dict){
                // Null values are written as jsonNull(), so their keys are kept.
                node0[item.Key] = item.Value != null ? item.Value.Serialized() : jsonNull();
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
        // The map is rebuilt only when "dict" is present and non-null; otherwise the previous map
        // stays. Null entries are skipped, so a key saved with a null item is absent after reload.
        if(node.ContainsKey("dict") && node["dict"].IsNull() == false){
            JsonNode_Object node0 = node["dict"] as JsonNode_Object;
            dict = new Dictionary<string,CongfigItem>();
            foreach (KeyValuePair<string, IJsonNode> item in node0){
                if(item.Value.IsNull() == false){
                    CongfigItem vo =new CongfigItem();
                    vo.Unserialized(item.Value as JsonNode_Object);
                    dict[item.Key] = vo;
                }
            }
        }
    }
}
