/*
 * Declares contracts for filling a component from JSON, wrapping a named unloadable object, and
 * looking up meshes, textures and atlases by name.
 */
using System;
using UnityEngine;
using MyJson;

public interface IComponentParser
{
	Type parserType { get; }
	void Fill(Component com, IJsonNode json);
}

public interface IProxy<T>
{
	void Unload();
	string name { get; }
	T obj { get; }
}

public interface IUserAssetMgr
{
	Mesh GetMesh(string name);
	Texture2D GetTexture(string name);
	UIAtlas GetAtlas(string name);
}
