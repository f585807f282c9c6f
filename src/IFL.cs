/*
 * Animates a renderer's material by swapping through a texture array on a timer: once in order, in
 * order on a loop, or at random.
 */
using UnityEngine;
using RALNEZO;

public class IFL : MonoBehaviour
{
	public Texture2D[]	texs;
	public float		delay;
	public float		interval;
	public bool			loop;
	public bool			random;
	public bool			randomRotate;

	///////////////////////////////////////

	int					index;
	
	///////////////////////////////////////

	public void	Start() 
	{
		Evaluation.ASSERT(renderer);
		Evaluation.ASSERT(texs.Length);

		for (int i = 0; i < texs.Length; ++i)
		{
			Evaluation.ASSERT(texs[i]);
		}

		DestroyMaterial.Add(gameObject, string.Empty);
	}

	void OnEnable() 
	{
		// Restarts from the first texture each time the object is enabled.
		index = 0;

		string invoke;
		// Random overrides loop; the chosen updater first runs after delay seconds, then every
		// interval seconds, and the renderer stays hidden until that first run.
		if (random)
		{
			invoke = "RandomLoopUpdator";
		}
		else
		{
			invoke = loop ? "SequentialLoopUpdator" : "SequentialUpdator";
		}
		InvokeRepeating(invoke, delay, interval);
		
		renderer.enabled = false;
	}

	public void OnDisable()
	{
		CancelInvoke();
	}

	public void SequentialUpdator() 
	{
		renderer.enabled = true;

		Material ins = MaterialHelper.Get(renderer, string.Empty);
		ins.mainTexture = texs[index++];

		// After the last texture the repeat is cancelled, leaving the final frame shown.
		if (index == texs.Length)
		{
			CancelInvoke();
		}
	}
	
	public void SequentialLoopUpdator() 
	{
		renderer.enabled = true;

		MaterialHelper.Get(renderer, string.Empty).mainTexture = texs[index++];
		
		if (index == texs.Length)
		{
			index = 0;

			// Each time the loop wraps, a new random z rotation is applied when randomRotate is
			// set.
			if (randomRotate)
			{
				float rz = Random.Range(0f, 360f);
				Vector3 angles = transform.eulerAngles;
				angles.z = rz;
				transform.eulerAngles = angles;
			}
		}
	}

	public void	RandomLoopUpdator() 
	{
		renderer.enabled = true;

		MaterialHelper.Get(renderer, string.Empty).mainTexture = texs[Random.Range(0, texs.Length)];
	}
}
