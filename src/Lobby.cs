using UnityEngine;
using System;
using Object = UnityEngine.Object;
using RALNEZO;
using RALNEZO.Network;

namespace RALNEZO
{
	/// <summary>
	/// Lobby클래스는 그 자체는 씬.Lobby에서 유일하며 쎈을 떠나지 않는다.
	/// 하지만 대부분의 내용을 DontDestroy속성을 가진 다른 컨트롤러가 처리한다.
	/// </summary>
	public class Lobby : DCLobbyMonoFast
	{
		public static Lobby Inst = null;

		private void Awake()
		{
			// Only one Lobby may exist at a time. The assert catches a second one before the
			// static reference is overwritten.
			Evaluation.ASSERT(null == Inst);
			Inst = this;
		}

		private void OnDestroy()
		{
			// 클래스 인스턴스 참조명 해제
			Inst = null;
		}

		protected override void DcStart()
		{
		}
	}
}
