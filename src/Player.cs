/*
 * Keeps a static Inst for the single live player, asserted unique in Awake, and exposes its FX
 * child.
 */
using UnityEngine;


namespace RALNEZO
{



public class Player : MonoBehaviour
{
	public static Player Inst = null;
	public Transform FXHolder{ get{ return fxHolder;} }

	Transform fxHolder;


	void Awake()
	{
		Evaluation.ASSERT(  null == Inst );
		Inst = this;
		fxHolder = transform.FindChild("FX");
		print( MonoSingleton<DriftPath>.Inst.tag );
	}

	void OnDestroy()
	{
		fxHolder = null;
		Inst = null;
	}

}



}//end of namespace
