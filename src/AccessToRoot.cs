/*
 * A component whose only member is a public root GameObject reference.
 */
using UnityEngine;

namespace RALNEZO
{
public class AccessToRoot : MonoBehaviour {
	public GameObject root;
}

}
