/*
 * Logs iOS app memory warnings and termination notices at error level, followed by the event data
 * when it is an ISN_Result or ISN_Error; any other data is not logged.
 */
using UnionAssets.FLE;

namespace RALNEZO
{
	public class IOSAppSystemEvent : MonoSingletonUndyingPassive<IOSAppSystemEvent>
	{
		void Awake()
		{
		}

		void OnIOSAppMemoryWarning(CEvent e) {
			Dev.Log.Error("OnIOSAppMemoryWarning");
			if(e.data is ISN_Result) {
				ISN_Result res = e.data as ISN_Result;
				Dev.Log.Error(res.ToString());
			}
			else if(e.data is ISN_Error) {
				ISN_Error err = e.data as ISN_Error;
				Dev.Log.Error(err.ToString());
			}
		}

		void OnIOSAppWillTerminate(CEvent e) {
			Dev.Log.Error("OnIOSAppWillTerminate");
			if(e.data is ISN_Result) {
				ISN_Result res = e.data as ISN_Result;
				Dev.Log.Error(res.ToString());
			}
			else if(e.data is ISN_Error) {
				ISN_Error err = e.data as ISN_Error;
				Dev.Log.Error(err.ToString());
			}
		}
	}
}
