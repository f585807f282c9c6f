/*
 * Start runs as a coroutine, polling IsIngameReadyLate once per frame; until it is true the update
 * delegates do nothing, then they switch to DcUpdate and DcFixedUpdate and DcStart runs once.
 */
using System.Collections;
using UnityEngine;

namespace RALNEZO
{
    public class DCIngameMonoLate : Suspended
    {
        protected IEnumerator Start()
        {
            fixedUpdate = new Delegator.VOID(Delegator.DoNothing);
            update = new Delegator.VOID(Delegator.DoNothing);
            while(!Utility.IsIngameReadyLate())
            {
                yield return 0;
            }
            fixedUpdate = new Delegator.VOID (DcFixedUpdate);
            update = new Delegator.VOID (DcUpdate);
            DcStart();
        }
    }
}
