/*
 * Plays on-screen banners and a warning sound for an HUV chase. An approach shows the warning
 * banner, repeated for the configured approaching time, and starts a sound effect; a destroy or an
 * escape shows the success or failure banner. Each banner change first disables all four banners,
 * and the finished callback disables them again. The sound stops when an NPC vehicle spawns, the
 * game pauses or the game ends, and OnDestroy stops and releases the effect.
 */
using UnityEngine;

namespace RALNEZO {
public class UIHUVEvent : MonoBehaviour, EventManager.IHandler
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------

	// ----------------------------------------
	// Type Definition
	// ----------------------------------------

	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	public GameObject huvWarning;
	public GameObject bossWarning;
	public GameObject chaseFailed;
	public GameObject chaseSuccess;

	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	Effect eft;
	
	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{
		HUVApproaching.Register(this);
		HUVDestroyed.Register(this);
		HUVEscaped.Register(this);
		NPCVehicleSpawned.Register(this);
		GameOver.Register(this);
		PauseGame.Register(this);
	}

	void Start()
	{
		Evaluation.ASSERT(huvWarning);
		Evaluation.ASSERT(bossWarning);
		Evaluation.ASSERT(chaseFailed);
		Evaluation.ASSERT(chaseSuccess);
		
		DisableAll();
	}
	
	void OnDestroy()
	{
		if(null != eft)
		{
			// Release needs the FX manager; if it no longer exists, the effect is only stopped.
			eft.Stop();
			if(null != FXManager.Inst)
				FXManager.Inst.Release(eft);
			eft = null;
		}

		HUVApproaching.Unregister(this);
		HUVDestroyed.Unregister(this);
		HUVEscaped.Unregister(this);
		NPCVehicleSpawned.Unregister(this);
		PauseGame.Unregister(this);
		GameOver.Unregister(this);
	}
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		if(iEvent is HUVApproaching)
		{
			PlayRepeat(huvWarning, Pref.Inst.huv.approachingTime);
			PlaySound();
		}
		else if(iEvent is NPCVehicleSpawned)
		{
			StopSound();
		}
		else if(iEvent is HUVDestroyed)
			PlayOnce(chaseSuccess);
		else if(iEvent is HUVEscaped)
			PlayOnce(chaseFailed);
		else if(iEvent is PauseGame)
		{
			PauseGame pause = iEvent as PauseGame;
			// Only pausing stops the sound; resuming does not start it again.
			if(pause.pause)
				StopSound();
		}
		else if(iEvent is GameOver)
			StopSound();
	}
	#endregion

	// ----------------------------------------
	// aux function
	// ----------------------------------------
	void PlayRepeat(GameObject target, float duration)
	{
		DisableAll();
		
		target.SetActive(true);
		// A TweenPlayAll is added on every call; resetToBegin restarts the banner's tweens, and
		// onFinished hides all banners when it ends.
		TweenPlayAll playAll = target.AddComponent<TweenPlayAll>();
		playAll.onFinished = OnTweenFinished;
		playAll.resetToBegin = true;
		playAll.playDuration = duration;
	}
	
	void PlayOnce(GameObject target)
	{
		DisableAll();
		
		target.SetActive(true);
		TweenPlayAll playAll = target.AddComponent<TweenPlayAll>();
		playAll.onFinished = OnTweenFinished;
		playAll.resetToBegin = true;
		// A playDuration of zero here, against the approaching time in PlayRepeat, is the only
		// difference between the two methods.
		playAll.playDuration = 0.0f;
	}
	
	void DisableAll()
	{
		huvWarning.SetActive(false);
		bossWarning.SetActive(false);
		chaseFailed.SetActive(false);
		chaseSuccess.SetActive(false);
	}
	
	// ----------------------------------------
	// Callback
	// ----------------------------------------
	#region Callback
	public void OnTweenFinished()
	{
		DisableAll();
	}
	#endregion

	// ----------------------------------------
	// aux function
	// ----------------------------------------
	#region aux function

	void PlaySound()
	{
		// Each approach creates a new effect and stores it in eft. It is attached to the player FX
		// holder at this object's position, with managed set to true.
		eft = FXManager.Inst.Create(Define.EffectType.HUV_WARNING);
		EffectInput effInput = new EffectInput();
		effInput.Init();
		effInput.owner.Target = PlayerGeometryFXHolder.Inst.transform;
		effInput.location = Define.Attachement.Coordinate;
		effInput.@managed = true;
		effInput.followOwner = true;
		effInput.pos = transform.position;
		effInput.rot = Quaternion.LookRotation(Vector3.up);
		eft.Open(effInput);
		eft.Play();
	}
	
	void StopSound()
	{
		// Stop keeps the reference in eft, so OnDestroy can still release it later.
		if(null != eft)
			eft.Stop();
	}

	#endregion
}
} // namespace RALNEZO
