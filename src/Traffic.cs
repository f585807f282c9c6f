/*
 * Runs one pooled traffic car. OnDeploy readies it, OnEnable attaches a forward or inverse
 * parallel mover according to the stock's reverseDrive, and OnWithdraw and OnDisable stop effects
 * and restore the lights. Overlaps with player-owned dangerous areas are counted so that leaving
 * the last one fires a near-miss combo. A hit from another vehicle stops motion, opens a crash
 * only while the stock is not yet dead, and spawns hit effects. Reverse-driving cars also run a
 * coroutine that may flash the head lights and honk when a reversing player comes close.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO {
public class Traffic : MonoBehaviour {
	public	string	ID = string.Empty;
	public	int		born = 0;
	TrafficStock mStock;
	
	Transform tx;
	Transform fxHolder;

	public GameObject	headLightR;
	public GameObject	headLightL;

	Effect				engineSfx;
	Effect				honkSfx;

	/// <summary>
	/// Counts player danger areas currently overlapping this car. It is set to int.MinValue after a
	/// combo fires or the player hits the car, so it cannot reach zero again until OnDeploy resets
	/// it.
	/// </summary>
	int					playerIsApproaching = 0;

	/// <summary>
	/// Head-light scale taken from the right light in SetGeomBody; flashing and resets restore both
	/// lights to it.
	/// </summary>
	Vector3 initScale = Vector3.one;

	public TrafficStock stock {
		get {
			return mStock;
		}
	}

	public Transform FXHolder {
		get {
			return fxHolder;
		}
	}

	void Awake () {
		tx = transform;
		fxHolder = transform.FindChild("FX");
		mStock = GetComponent<TrafficStock>();
	}

	// Use this for initialization
	void Start () {
		rigidbody.centerOfMass = Vector3.forward;
		
		InitEngineSfx();
		InitHonkSfx();
	}

	void OnEnable () {
		if (!mStock.reverseDrive) {
			ParallelMove.Create(gameObject);
		} else {
			InverseParallelMove.Create(gameObject);
		}

		PlayEngineSfx();
	}

	void OnDisable () {
		VehicleCrash.Disable(gameObject);

		StopEngineSfx();
		StopHonkSfx();

		headLightR.transform.localScale = initScale;
		headLightL.transform.localScale = initScale;
	}

	/// <summary>
	/// Releases every effect still under the FX holder, skipping the release when FXManager no
	/// longer exists.
	/// </summary>
	void OnDestroy () {
		foreach (Transform fxNode in fxHolder) {
			Effect eff = fxNode.GetComponent<Effect>();
			eff.Stop();
			if (null != MonoSingleton<FXManager>.Inst) {
				MonoSingleton<FXManager>.Inst.Release(eff);
			}
		}

		DestroyEngineSfx();
		DestroyHonkSfx();

		fxHolder = null;
		mStock = null;
		tx = null;
	}

	public void OnDeploy () {
		// The lights are reactivated here because a collision switches them off.
		TrafficActive(headLightL, true);
		TrafficActive(headLightR, true);

		StopHonkSfx();
		headLightR.transform.localScale = initScale;
		headLightL.transform.localScale = initScale;

		playerIsApproaching = 0;

		if (mStock.reverseDrive) {
			// Started by name so that OnWithdraw can stop it with StopCoroutine using the same
			// name.
			StartCoroutine("HeadLight");
		}

		Transform geomBody = transform.Find("Geometry/Body");
		Evaluation.ASSERT(geomBody);
	}

	public void OnWithdraw () {
		StopCoroutine("HeadLight");

		foreach (Transform fxNode in fxHolder) {
			Effect fx = fxNode.GetComponent<Effect>();
			fx.Stop();
			// FXがすぐにPoolに戻らないので個別に戻す
			MonoSingleton<FXManager>.Inst.Release(fx);
		}

		StopEngineSfx();
		StopHonkSfx();
	}

	public void SetGeomBody (GameObject geom) {
		Transform node = transform.Find("Geometry/Body");
		Evaluation.ASSERT(node);
		
		GameObjectEx.SetParent(geom, node);

		Utility.SetTriggerColliderRootAccessor(gameObject, geom);
		stock.UpdateBounds();

		// The head lights are spawned under fixed node paths inside the model, so the geometry
		// must contain dm/light/Head_Left and Head_Right.
		node = geom.transform.Find("dm/light/Head_Left");
		headLightL = Instantiate(TrafficManager.Inst.leftLight, node.position, node.rotation) as GameObject;
		GameObjectEx.SetParent(headLightL, node);

		node = geom.transform.Find("dm/light/Head_Right");
		headLightR = Instantiate(TrafficManager.Inst.rightLight, node.position, node.rotation) as GameObject;
		GameObjectEx.SetParent(headLightR, node);

		initScale = headLightR.transform.localScale;

		AppearBody.Add(geom, gameObject, geom.transform, ID, false);
	}

	/// <summary>
	/// Polls every 0.2 s and acts only while the player drives in reverse. The flash and honk rolls
	/// are drawn once per run as fractions from 0 to 1. Inside reactionDist, it toggles the lights
	/// 3 to 5 times, since the integer Random.Range excludes 6, each toggle lasting
	/// lightPref.Speed. A count of 3 goes lit, normal, lit, then resets, and the loop ends after
	/// one more wait.
	/// </summary>
	IEnumerator HeadLight () {
		TrafficPref				trafficPref = MonoSingletonUndying<Pref>.Inst.traffic;
		TrafficPref.HeadLight	lightPref = trafficPref.headLight;
		PlayerStock				player = PlayerStock.Inst;
		
		bool exit = false;

		float randLight = Random.Range(0f, 100f) * 0.01f;
		float randHonk = Random.Range(0f, 100f) * 0.01f;

		while (!exit) {
			if (player.reverseDrive) {
				float playerDist = Vector3.Distance(player.transform.position, rigidbody.position);

				if (playerDist < trafficPref.reactionDist) {
					bool isLighting = false;

					int lightCount = randLight <= lightPref.Chance ? Random.Range(3, 6) : 0;

					if (randHonk <= trafficPref.honkChance) {
						PlayHonkSfx();
					}

				while (0 < lightCount) {
					isLighting = !isLighting;


					headLightR.transform.localScale = isLighting ? initScale * lightPref.Scale : initScale;
					headLightL.transform.localScale = isLighting ? initScale * lightPref.Scale : initScale;
					--lightCount;
					yield return new WaitForSeconds(lightPref.Speed);
				}

					exit = true;
					headLightR.transform.localScale = initScale;
					headLightL.transform.localScale = initScale;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

	void TrafficActive (GameObject go, bool isCheck) {
		go.SetActive(isCheck);
	}

	void OnTriggerEnter (Collider col) {
		if (!IsReactableDangerous(col)) {
			return;
		}
		
		++playerIsApproaching;
	}

	void OnTriggerExit (Collider col) {
		if (!IsReactableDangerous(col)) {
			return;
		}
		
		--playerIsApproaching;

		if (playerIsApproaching == 0) {
			// With the area facing +Z and this car directly to its right, fwd is (1,0,0) and the
			// cross is (0,-1,0), so isRight becomes true.
			Vector3 fwd = transform.position - col.transform.position;
			fwd = fwd.normalized;

			Vector3 cross = Vector3.Cross(fwd, col.transform.forward);

			ComboOnDangerousDrive instance = ComboOnDangerousDrive.Instance();
			instance.isRight = 0f < cross.y ? false : true;
			instance.Execute();

			// Blocks a second combo from this car's later exits.
			playerIsApproaching = int.MinValue;
		}
	}

	bool IsReactableDangerous (Collider col) {
		if (MonoSingletonUndying<Layers>.Inst.dangerousAreaLayer != col.gameObject.layer) {
			return false;
		}

		DangerousArea da = col.gameObject.GetComponent<DangerousArea>();

		if (null == da) {
			return false;
		}

		if (MonoSingletonUndying<Layers>.Inst.playerLayer != da.owner.gameObject.layer) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Only player, friend, rival, HUV and traffic layers react. Movers are disabled on every such
	/// hit, but the crash opens only while dead is still false.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		Layers layers = MonoSingletonUndying<Layers>.Inst;
		int layer = col.gameObject.layer;

		if (layers.playerLayer != layer &&
			layers.friendLayer != layer &&
			layers.rivalLayer != layer &&
			layers.HUVLayer != layer &&
			layers.trafficLayer != layer) {

			return;
		}

		if (layers.playerLayer == layer) {
			playerIsApproaching = int.MinValue;
		}

		ParallelMove.Disable(gameObject);
		InverseParallelMove.Disable(gameObject);

		if (!mStock.dead) {
			mStock.dead = true;

			float speedScale = 0f;
			CarStock cs = FindCarStockUpward(col.gameObject);

			if (null != cs) {
				// Impact strength follows the hitter's SpeedFactor, capped at 0.2. A factor of 0.5
				// gives 0.2, so the first two values become 1000 and 1; a hitter with no CarStock
				// in its parent chain gives zero.
				speedScale = Mathf.Min(0.2f, cs.SpeedFactor);
			}

			VehicleCrash vc = VehicleCrash.Create(gameObject);
			vc.Open(
				Define.Car.Traffic,
				col,
				rigidbody.worldCenterOfMass,
				mStock.reverseDrive ? -tx.forward : tx.forward,
				5000f * speedScale,
				5f * speedScale, 
				0.7f,
				2f,
				1f);

			if (null != TweenTester.Inst) {
				TweenTester.Inst.Pop(col.contacts[0].point);
			}
		}

		TrafficActive(headLightL, false);
		TrafficActive(headLightR, false);

		StopHonkSfx();

		// Light shutdown and hit effects run on every qualifying collision, not just the first, at
		// the first contact point.
		FX fx = FXFactory.CREATE(Define.FxType.HitVehicle, true, true);
		fx.transform.position = col.contacts[0].point;
		fx.transform.rotation = transform.rotation;
		fx.transform.SetParent(transform);

		Effect eff = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.HIT);
		EffectInput input; input = new EffectInput();
		input.Init();
		input.owner.Target = fxHolder;
		input.location = Define.Attachement.Coordinate;
		input.managed = false;
		input.followOwner = true;
		input.pos = col.contacts[0].point;
		input.rot = Quaternion.identity;
		eff.Open(input);
		eff.Play();
	}



	void InitEngineSfx () {
		if (null != engineSfx) {
			return;
		}
	}

	/// <summary>
	/// Created once and kept for the car's lifetime, opened as managed on the rigidbody's transform
	/// so it follows the car; DestroyHonkSfx releases it.
	/// </summary>
	void InitHonkSfx () {
		if (null != honkSfx) {
			return;
		}

		honkSfx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.TRAFFIC_HONK);

		Evaluation.ASSERT(honkSfx);
		EffectInput input; input = new EffectInput();
		input.Init();
		input.owner.Target = rigidbody.transform;
		input.location = Define.Attachement.Root;
		input.managed = true;
		input.followOwner = true;

		honkSfx.Open(input);
	}


	void PlayEngineSfx () {
		if (null == engineSfx) {
			return;
		}

		engineSfx.Play();
	}

	void PlayHonkSfx () {
		if (null == honkSfx) {
			return;
		}

		honkSfx.Play();
	}


	void StopHonkSfx () {
		if (null == honkSfx) {
			return;
		}

		honkSfx.Stop();
	}

	void StopEngineSfx () {
		if (null == engineSfx) {
			return;
		}

		engineSfx.Stop();
	}


	void DestroyEngineSfx () {
		if (null == engineSfx) {
			return;
		}

		engineSfx.Stop();
		if (null != MonoSingleton<FXManager>.Inst) {
			MonoSingleton<FXManager>.Inst.Release(engineSfx);
		}
		engineSfx = null;
	}

	/// <summary>
	/// The reference is cleared even when FXManager is gone, so a second call does nothing.
	/// </summary>
	void DestroyHonkSfx () {
		if (null == honkSfx) {
			return;
		}

		honkSfx.Stop();
		if (null != MonoSingleton<FXManager>.Inst) {
			MonoSingleton<FXManager>.Inst.Release(honkSfx);
		}
		honkSfx = null;
	}

	/// <summary>
	/// Walks up from the hit object through its parents and returns the first CarStock, so a
	/// collider on a child part still finds its car; it returns null at the root.
	/// </summary>
	CarStock FindCarStockUpward (GameObject go) {
		while (null != go) {
			CarStock cs = go.GetComponent<CarStock>();
			if (null != cs) {
				return cs;
			}
			
			Transform parent = go.transform.parent;
			go = null != parent ? parent.gameObject : null;
		}

		return null;
	}
}
}
