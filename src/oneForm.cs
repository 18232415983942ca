using System.Collections.Generic;

/// <summary>
/// One HTTP request: its two ids, its fields, the urls to try in order, and the reply once in
/// (null when no url answered).
/// </summary>
public class oneForm
{
    public int mainId;
    public int subId;
    public HttpCallback callback;
    public string[] urls;
    public Dictionary<string, string> fields = new Dictionary<string, string>();
    public UnityEngine.WWW Return = null;

    public oneForm(int mainId, int subId, HttpCallback callback, string[] urls)
    {
        this.mainId = mainId;
        this.subId = subId;
        this.callback = callback;
        this.urls = urls;
    }

    public void ADDField(string name, string value)
    {
        fields[name] = value;
    }
}
