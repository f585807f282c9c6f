/*
 * Animates this object's x scale: each frame it shrinks by speed times deltaTime while each
 * child's material alpha rises by 0.1. Below 0.1, Enlarge clears the children's alpha and picks a
 * new random width. The static fields are shared by every Scaler instance.
 */
using UnityEngine;


namespace RALNEZO
{
	public class Scaler : MonoBehaviour {
		static public float maxScale = 8f;
		static public float minScale = 2f;
		static public float speed = 10f;
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
			Vector3 scale = transform.localScale;

			float newScale = scale.x;

			// At speed 10, a width of 8 falls below 0.1 after about 0.79 seconds.
			newScale -= speed * Time.deltaTime;
			foreach(Transform child in transform)
			{
				// Reading renderer.material creates a per-object material instance, so each child
				// fades on its own.
				Color c = child.gameObject.renderer.material.color;
				c.a += 0.1f;
				child.gameObject.renderer.material.color = c;
			}
			if (newScale < 0.1f)
				newScale = Enlarge();
			
			scale.x = newScale;
			transform.localScale = scale;
		}

		float Enlarge()
		{
			foreach(Transform child in transform)
			{
				Color c = child.gameObject.renderer.material.color;
				c.a = 0f;
				child.gameObject.renderer.material.color = c;
			}

			// Random.Range with floats can return both minScale and maxScale.
			return Random.Range(minScale, maxScale);
		}
	}
}
