/*
 * Base component whose static season id all gacha components share.
 */
using System;

namespace RALNEZO
{
	public class IGacha : UnityEngine.MonoBehaviour
	{
		protected static Nullable<long> seasonID;
	}
}
