// Stand-in for 2D Toolkit (tk2d): a sprite collection. The sprite art is not here, so every name asked for
// gets a sprite definition and an id, the same id each time within the collection.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	Dictionary<string, int> spriteNameLookupDict;

	// The names given to sprites that have no collection.
	static readonly tk2dSpriteCollectionData no_collection = new tk2dSpriteCollectionData();

	public tk2dSpriteCollectionData inst
	{
		get { return this; }
	}

	public void InitDictionary()
	{
		spriteNameLookupDict = new Dictionary<string, int>();
		for (int i = 0; i < spriteDefinitions.Length; ++i)
		{
			if (spriteDefinitions[i] != null)
			{
				spriteNameLookupDict[spriteDefinitions[i].name] = i;
			}
		}
	}

	public int GetSpriteIdByName(string name)
	{
		if (spriteNameLookupDict == null)
		{
			InitDictionary();
		}
		int id;
		if (!spriteNameLookupDict.TryGetValue(name, out id))
		{
			id = spriteDefinitions.Length;
			Array.Resize(ref spriteDefinitions, id + 1);
			spriteDefinitions[id] = new tk2dSpriteDefinition(name);
			spriteNameLookupDict.Add(name, id);
		}
		return id;
	}

	internal static tk2dSpriteCollectionData orNoCollection(tk2dSpriteCollectionData collection)
	{
		return collection != null ? collection : no_collection;
	}
}

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string name)
	{
		this.name = name;
	}
}
