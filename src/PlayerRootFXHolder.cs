using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Player 의 하위 오브젝트에 Geometry 가 생길 때를 대비해서 만든 클래스
	/// 이 클래스의 하위 오브젝트는 플레이어 오브젝트 자체에 종속된다.
	/// </summary>
	public class PlayerRootFXHolder : MonoBehaviour
	{
		/// <summary>
		/// Holds the last instance that woke. Destroying any instance sets Inst back to null.
		/// </summary>
		public static PlayerRootFXHolder Inst = null;
		
		void Awake()
		{
			Inst = this;
		}
		
		void OnDestroy() 
		{
			Inst = null;
		}
	}
}
