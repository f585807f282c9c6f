// Stand-in for the Glow11 glow image effect: no rendering here, so the component only keeps its settings.
using UnityEngine;

namespace Glow11
{
	public enum Resolution
	{
		Full,
		Half,
		Quarter,
	}

	public enum BlurMode
	{
		Default,
		HighQuality,
	}

	public class Glow11 : MonoBehaviour
	{
		public bool reuseDepth;
		public Resolution rerenderResolution;
		public BlurMode blurMode;
	}
}

namespace Glow11.Util
{
	// GarageVehicleList.cs imports this namespace and calls nothing from it.
	static class NamespaceHolder { }
}
