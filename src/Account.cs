/*
 * Holds one saved account, a user name and an lqd flag, and turns it into a JSON object node and
 * back through the VoBase overrides. AccountList nests these nodes inside its accountlist array.
 */
using MyJson;

/// <summary>
/// One local account; lqd 1 marks a guest.
/// </summary>
public class Account:VoBase
{
    public string uname;
    public int lqd;

    public Account()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        node["uname"]=new JsonNode_ValueString(uname);
        node["lqd"]=new JsonNode_ValueNumber(lqd);
        return node;
    }

    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        // A key that is missing or holds null leaves the field at its current value.
        if(node.ContainsKey("uname") && node["uname"].IsNull() == false){
            uname=(string)(node["uname"] as JsonNode_ValueString);
        }
        if(node.ContainsKey("lqd") && node["lqd"].IsNull() == false){
            lqd=(int)(node["lqd"] as JsonNode_ValueNumber);
        }
    }
}
