/*
 * Holds an ordered list of MatchTab entries and round-trips it through a MyJson array stored under
 * "dict", with each tab serialized by MatchTab.
 */
using System.Collections.Generic;
using MyJson;

public class MatchTabInfo:VoBase
{
    /// <summary>
    /// Despite its name this is a List, serialized as a JSON array that keeps element order.
    /// </summary>
    public List<MatchTab> dict;

    public MatchTabInfo()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        if (dict != null){
            JsonNode_Array node0 = new JsonNode_Array();
            foreach(MatchTab item in dict){
                // Null elements are written as jsonNull(), so indices survive a round trip.
                node0.Add(item != null ? item.Serialized() : jsonNull());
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
        // A present, non-null "dict" always replaces the list, even with an empty one; a missing
        // or null key leaves the old list in place.
        if(node.ContainsKey("dict") && node["dict"].IsNull() == false){
            JsonNode_Array node2 = node["dict"] as JsonNode_Array;
            dict = new List<MatchTab>();
            for (int i = 0; i < node2.Count; i++){
                // Null array entries reload as null, so the list keeps its length and positions.
                if(node2[i].IsNull() == false){
                    MatchTab dd = new MatchTab();
                    dd.Unserialized(node2[i]);
                    dict.Add(dd);
                }else{
                    dict.Add(null);
                }
            }
        }
    }
}
