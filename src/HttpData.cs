/*
 * Wraps an HTTP reply as a numeric status and an untyped data node, and converts it to a JSON
 * object and back. data is kept as the raw IJsonNode and is not parsed further here.
 */
using MyJson;

/// <summary>
/// An HTTP reply body: {"status":N,"data":{...}}; status 0 is success.
/// </summary>
public class HttpData:VoBase
{
    public int status;
    public IJsonNode data;

    public HttpData()
    {
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        node["status"]=new JsonNode_ValueNumber(status);
        // A null data is written with jsonNull() so the key is always present.
        node["data"]=data != null ? data : jsonNull();
        return node;
    }

    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        // A reply without a status key leaves status unchanged. On a fresh HttpData that is 0, the
        // success value.
        if(node.ContainsKey("status") && node["status"].IsNull() == false){
            status=(int)(node["status"] as JsonNode_ValueNumber);
        }
        if(node.ContainsKey("data") && node["data"].IsNull() == false){
            data=node["data"];
        }
    }
}
