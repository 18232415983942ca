using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Textures by name: registered ones first, else loaded once from the file or Resources and kept.
/// </summary>
public class AssetMgrIO
{
    Dictionary<string, Texture2D> dicTexture = new Dictionary<string, Texture2D>();

    public Texture2D GetTexture(string name)
    {
        if (!dicTexture.ContainsKey(name))
        {
            dicTexture.Add(name, Operate_Text.GetTextureFromLocal(name));
        }
        return dicTexture[name];
    }

    public void AddTexture2D(string name, Texture2D texture)
    {
        dicTexture[name] = texture;
    }
}
