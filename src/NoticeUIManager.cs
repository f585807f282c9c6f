using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The lobby's notice window. While it is up it is the Inst; closing it sends NoticeEvent
	/// (Close) so that what waits for the notice to go (the crew message, the daily attendance)
	/// may show.
	/// </summary>
	public class NoticeUIManager : MonoBehaviour
	{
		public static NoticeUIManager Inst = null;

		/// <summary>
		/// False only while a notice window is up; true before any has opened.
		/// </summary>
		public static bool isClosed = true;

		public static bool IsActive
		{
			get { return null != Inst; }
		}

		public static void ForceClose()
		{
			if( null == Inst ) return;

			Inst.Close();
		}

		void Awake()
		{
			Inst		= this;
			isClosed	= false;
		}

		void OnDestroy()
		{
			if( this != Inst ) return;

			Inst		= null;
			isClosed	= true;
		}

		public void Close()
		{
			isClosed = true;

			NoticeEvent e	= NoticeEvent.Instance();
			e.action		= Define.NoticeEventAction.Close;
			e.Execute();

			Destroy( gameObject );
		}
	}
}
