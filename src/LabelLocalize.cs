/*
 * Replaces each assigned label's text, used as a localization key, with its localized string and
 * turns <br> into line breaks.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using Localize = RALNEZO.Content.Instance.Localize;

public class LabelLocalize : MonoBehaviour 
{
	public UILabel[] 	label;

	void Awake()
	{
		Evaluation.ASSERT(label);
	}

	// Use this for initialization
	void Start () 
	{
		int ix;
		for(ix=0; ix<label.Length; ++ix)
		{
			Localize localize = Localize.POOL.Create(label[ix].text);
			label[ix].text = localize.ToString().Replace("<br>", "\n");
		}
	}
}
