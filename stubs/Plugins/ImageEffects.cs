// Stand-ins for the crease (CreaseCS) and fast bloom (FastBloomCS) image effects of the engine's standard
// assets: no rendering here, so each component only keeps its settings.
using UnityEngine;

public class CreaseCS : MonoBehaviour
{
	public float intensity;
	public int softness;
	public float spread;
}

public class FastBloomCS : MonoBehaviour
{
	public float threshhold;
	public float intensity;
	public float blurSize;
	public int blurIterations;
}
