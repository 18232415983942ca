/*
 * Holds one config entry (pnum, dll and pic) and maps it to and from a MyJson object whose keys
 * match the field names.
 */
using MyJson;

public class CongfigItem:VoBase
{
    public int pnum;
    public string dll;
    public string pic;

    public CongfigItem()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        node["pnum"]=new JsonNode_ValueNumber(pnum);
        node["dll"]=new JsonNode_ValueString(dll);
        node["pic"]=new JsonNode_ValueString(pic);
        return node;
    }

    /// <summary>
    /// Each field is set only when its key is present and not null, so missing keys keep their
    /// current values; json must be a JsonNode_Object, otherwise node is null and ContainsKey
    /// throws.
    /// </summary>
    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        if(node.ContainsKey("pnum") && node["pnum"].IsNull() == false){
            pnum=(int)(node["pnum"] as JsonNode_ValueNumber);
        }
        if(node.ContainsKey("dll") && node["dll"].IsNull() == false){
            dll=(string)(node["dll"] as JsonNode_ValueString);
        }
        if(node.ContainsKey("pic") && node["pic"].IsNull() == false){
            pic=(string)(node["pic"] as JsonNode_ValueString);
        }
    }
}
