/*
 * Holds one match tab (id, info, tips, icon) and round-trips it through a MyJson object with
 * matching key names.
 */
using MyJson;

public class MatchTab:VoBase
{
    public int id;
    public string info;
    public string tips;
    public int icon;

    public MatchTab()
    {
    }

    /// <summary>
    /// All four keys are always written, whatever their values.
    /// </summary>
    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        node["id"]=new JsonNode_ValueNumber(id);
        node["info"]=new JsonNode_ValueString(info);
        node["tips"]=new JsonNode_ValueString(tips);
        node["icon"]=new JsonNode_ValueNumber(icon);
        return node;
    }

    /// <summary>
    /// Missing or null keys are skipped and leave their fields unchanged, so reusing an instance
    /// can mix old and new values.
    /// </summary>
    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        if(node.ContainsKey("id") && node["id"].IsNull() == false){
            id=(int)(node["id"] as JsonNode_ValueNumber);
        }
        if(node.ContainsKey("info") && node["info"].IsNull() == false){
            info=(string)(node["info"] as JsonNode_ValueString);
        }
        if(node.ContainsKey("tips") && node["tips"].IsNull() == false){
            tips=(string)(node["tips"] as JsonNode_ValueString);
        }
        if(node.ContainsKey("icon") && node["icon"].IsNull() == false){
            icon=(int)(node["icon"] as JsonNode_ValueNumber);
        }
    }
}
