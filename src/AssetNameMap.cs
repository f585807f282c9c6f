/*
 * Groups asset paths by directory: Register files each path under its prefix up to and including
 * the last '/', creating the dictionary and lists on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using Dev = RALNEZO.Dev;

namespace RALNEZO
{
public class AssetNameMap : ScriptableObject
{
	public Dictionary<string, List<string>> dicAssets;

	public void Register(string path)
	{
		// With no '/', idx is -1 and the key is the empty string.
		int idx = path.LastIndexOf('/');
		var dir = path.Substring(0, idx + 1);

		if (null == dicAssets)
		{
			dicAssets = new Dictionary<string, List<string>>();
		}

		List<string> assets;
		if (!dicAssets.TryGetValue(dir, out assets))
		{
			assets = new List<string>();
			dicAssets.Add(dir, assets);
		}

		assets.Add(path);
	}

	public void Trace()
	{
	}
}
}
