/*
 * Keeps a reference count for Unity objects, keyed by instance ID, and frees an object only when
 * its count drops to zero. The static factory methods create an object and register it through
 * Add; render textures are taken from RTPool instead. Release lowers the count and, at zero, hands
 * render textures back to RTPool or destroys anything else. When the singleton INST is absent,
 * every static entry point returns quietly, so created objects are simply not tracked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
public class Allocator : MonoSingletonUndyingPassive<Allocator>
{
	class Info
	{
		public int refCnt;
		public string log = string.Empty;
	}

	/// <summary>
	/// Maps instance ID to count; an entry exists only while its count is at least one.
	/// </summary>
	Dictionary<int, Info> dic = new Dictionary<int, Info>();

	static public void Validate()
	{
		if (null == INST) return;

		INST.validate();
	}

	static public void Release(UnityEngine.Object o)
	{
		if (null == o || null == INST) return;

		int id = o.GetInstanceID();
		Info o_info;

		// IDs never passed to Add, or already freed, are ignored.
		if (!INST.dic.TryGetValue(id, out o_info)) return;
		o_info.refCnt--;
		// Example: an object added twice has count 2; the first Release leaves 1 and returns here,
		// and the second reaches 0 and frees it.
		if (0 < o_info.refCnt) return;

		if (o is RenderTexture)
		{
			RTPool.INST.Release(o as RenderTexture);
		}
		else
		{
			Destroy(o);
		}

		INST.dic.Remove(id);
	}

	static public RenderTexture RenderTexture(int widthNPOT, int heightNPOT, int depth, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] string caller, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(RenderTextureFormat.ARGB32)] RenderTextureFormat format)
	{
		RenderTexture newRt = RTPool.INST.Capture(widthNPOT, heightNPOT, depth, caller, format);
		Add(newRt, string.Empty);
		return newRt;
	}

	static public Texture2D Texture2D(int width, int height)
	{
		Texture2D newTx2D = new Texture2D(width, height);
		Add(newTx2D, string.Empty);
		return newTx2D;
	}

	static public Texture2D Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
	{
		Texture2D newTx2D = new Texture2D(width, height, format, mipmap, linear);
		Add(newTx2D, string.Empty);
		return newTx2D;
	}

	static public Material Material(Material source)
	{
		Material mt = new Material(source);
		Add(mt, string.Empty);
		return mt;
	}

	static public Material Material(Shader shader)
	{
		Material mt = new Material(shader);
		Add(mt, string.Empty);
		return mt;
	}

	static public Material Material(string content)
	{
		Material mt = new Material(content);
		Add(mt, string.Empty);
		return mt;
	}

	static public GameObject GameObject(string name = "")
	{
		GameObject go = null;
		if (string.IsNullOrEmpty(name))
		{
			go = new GameObject();
		}
		else
		{
			go = new GameObject(name);
		}

		Add(go, string.Empty);
		return go;
	}

	static public void Add(UnityEngine.Object o, string tag = "")
	{
		if (null == o || null == INST) return;

		Info o_info;
		if (!INST.dic.TryGetValue(o.GetInstanceID(), out o_info))
		{
			o_info = new Info();
			o_info.refCnt = 1;
			INST.dic.Add(o.GetInstanceID(), o_info);
		}
		else
		{
			o_info.refCnt++;
		}
	}

	void validate()
	{
		// Forgets every count without freeing the objects, so later Release calls on them do
		// nothing; RTPool is then validated separately.
		dic.Clear();

		RTPool.INST.Validate();
	}
}
}
