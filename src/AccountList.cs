/*
 * Holds the saved accounts and the onlystr string and writes both as one JSON object. Serialized
 * nests each Account's own node, and Unserialized builds a new Account from each array entry.
 * GetLastLogin returns entry 0, so the order of the list decides which account counts as the last
 * login.
 */
using System.Collections.Generic;
using MyJson;

/// <summary>
/// The local account file: the accounts, last login first, and the device id they were saved on.
/// </summary>
public class AccountList:VoBase
{
    public List<Account> accountlist;
    public string onlystr;

    public AccountList()
    {
    }

    public Account GetLastLogin()
    {
        // A null or empty list gives null, not an exception.
        if (accountlist != null && accountlist.Count > 0){
            return accountlist[0];
        }
        return null;
    }

    public override IJsonNode Serialized()
    {
        JsonNode_Object node = new JsonNode_Object();
        if (accountlist != null){
            JsonNode_Array node0 = new JsonNode_Array();
            foreach(Account item in accountlist){
                // A null entry is written with jsonNull(), so the array keeps one slot per list
                // item.
                node0.Add(item != null ? item.Serialized() : jsonNull());
            }
            node["accountlist"] = node0;
        }else{
            // A null list is still written under its key, so the object always has both keys.
            node["accountlist"] = jsonNull();
        }
        node["onlystr"]=new JsonNode_ValueString(onlystr);
        return node;
    }

    public override void Unserialized(IJsonNode json)
    {
        JsonNode_Object node = json as JsonNode_Object;
        if(node.ContainsKey("accountlist") && node["accountlist"].IsNull() == false){
            JsonNode_Array node0 = node["accountlist"] as JsonNode_Array;
            // A new list replaces the old one only when the key holds a non-null array. Otherwise
            // accountlist keeps whatever it held.
            accountlist = new List<Account>();
            for (int i = 0; i < node0.Count; i++){
                // Entries that report IsNull are skipped, so a saved [a, null, b] reads back as
                // [a, b] and b moves from index 2 to 1.
                if(node0[i].IsNull() == false){
                    Account vo = new Account();
                    vo.Unserialized(node0[i]);
                    accountlist.Add(vo);
                }
            }
        }
        if(node.ContainsKey("onlystr") && node["onlystr"].IsNull() == false){
            onlystr=(string)(node["onlystr"] as JsonNode_ValueString);
        }
    }
}
