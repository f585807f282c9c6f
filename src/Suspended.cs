/*
 * MonoBehaviour base with empty virtual Dc hooks and two protected Delegator.VOID fields, update
 * and fixedUpdate.
 */
using UnityEngine;

namespace RALNEZO
{
	public class Suspended : MonoBehaviour
	{

		protected virtual void DcStart()
		{
		}

		protected virtual void DcFixedUpdate()
		{
		}

		protected virtual void DcUpdate()
		{
		}

		protected virtual void DcOnGUI()
		{
		}

		protected Delegator.VOID fixedUpdate;
		protected Delegator.VOID update;
	}
}
