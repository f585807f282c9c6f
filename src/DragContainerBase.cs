/*
 * Empty marker: DragWidget searches a drop surface's parents for it to decide where a dropped item
 * lands.
 */
using UnityEngine;

namespace RALNEZO
{
	public class DragContainerBase : MonoBehaviour
	{

	}
}
