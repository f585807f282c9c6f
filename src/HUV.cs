/*
 * Runs a HUV object on the track by wiring its stock data, movement behaviours, sounds and hit
 * reactions together. Open attaches the movement and avoidance behaviours and starts the engine
 * sound. Close reports an escape unless the vehicle died or already fled. A player or friend
 * collision subtracts CrashPower from the player's stats, publishes the change, and then either
 * destroys the vehicle through a crash or punches the model with tweens. Time-over marks the
 * vehicle as fled, and game over disables its movement.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
	public class HUV : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// A stock component on the same object, fetched in Awake; it holds the hit points, cell,
		/// dead flag and flee flag used throughout.
		/// </summary>
		HUVStock mStock;

		public HUVStock stock
		{
			get { return mStock; }
		}

		Transform tx;
		Transform fxHolder;
		Transform model;
		/// <summary>
		/// The rest pose of the Geometry child, captured in Start; FixedUpdate eases the model back
		/// toward it after punch tweens.
		/// </summary>
		Vector3 modelLocalPos;
		Quaternion modelLocalRot;

		public Transform FXHolder
		{
			get { return fxHolder; }
		}

		Effect			engineSfx	= null;
		/// <summary>
		/// hitSfx is created on the first hit and reused; overlapping hits fall back to a one-off
		/// unmanaged HIT effect.
		/// </summary>
		Effect			hitSfx		= null;

		string posTween = "punchHUVPos";
		string rotTween = "punchHUVRot";
		/// <summary>
		/// The tween names let StopTween cancel the tweens by name; the hash tables are reused and
		/// cleared before each start.
		/// </summary>
		Hashtable posTweenHash = new Hashtable();
		Hashtable rotTweenHash = new Hashtable();

		void Awake()
		{
			tx = transform;
			fxHolder = tx.FindChild("FX");
			mStock   = GetComponent<HUVStock>();
			
			Evaluation.ASSERT(mStock);
			Evaluation.ASSERT(fxHolder);
		}

		void Start()
		{
			InitEngineSfx();
			
			model = transform.Find("Geometry");
			Evaluation.ASSERT(model);
			model.gameObject.AddComponent<JiggleNPC>();

			modelLocalPos = model.transform.localPosition;
			modelLocalRot = model.transform.localRotation;
			rigidbody.centerOfMass = Vector3.forward;
		}
		
		void OnEnable()
		{
			Reactor.Reaction reaction = new Reactor.Reaction();
			reaction.player = Reactor.ReactionType.Avoid;
			reaction.huv    = Reactor.ReactionType.Avoid;
			reaction.traffic	= Reactor.ReactionType.Avoid;

			// Freezing the Y position and all three rotation axes lets physics move the body only
			// in X and Z, without turning it.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY | 
									RigidbodyConstraints.FreezeRotationZ | 
									RigidbodyConstraints.FreezeRotationY | 
									RigidbodyConstraints.FreezeRotationX;
			
			HUVTimeOver.Register(this);
			GameOver.Register(this);
		}
		
		void OnDisable()
		{
			// Disabling stops the crash, tweens and engine sound, and unregisters the handlers so
			// a disabled vehicle ignores time-over and game-over events.
			VehicleCrash.Disable(gameObject);
			
			StopTween();
			StopEngineSfx();
			
			HUVTimeOver.Unregister(this);
			GameOver.Unregister(this);
		}

		void OnDestroy()
		{
			mStock = null;
			tx = null;
			model = null;
			fxHolder = null;
			posTweenHash = null;
			rotTweenHash = null;
			
			DestroyAllSound();
		}
		
		// only editor play
		void OnApplicationQuit()
		{
			HUVManager.Inst.WithDraw(gameObject);
		}

		void FixedUpdate()
		{
			if ( null == mStock.cell
			||   0 == mStock.curHitPoint )
				return;

			// A factor of 0.01 per fixed step closes 1% of the remaining gap, so a 3-unit punch
			// offset is about 2.7 after ten steps.
			model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, modelLocalPos, 0.01f);
			model.transform.localRotation = Quaternion.Slerp(model.transform.localRotation, modelLocalRot, 0.01f);
		}

		public void Open()
		{
			// HUV는 세그먼트 데이터가 필요하다
			mStock.Open();

			SemiParallelMove.Create(gameObject);
			StayWithPlayer.Create(gameObject, 4, 40);
			KeepInsideTrack.Create(gameObject);

			Reactor.Reaction reaction = new Reactor.Reaction();
			reaction.huv    = Reactor.ReactionType.Avoid;
			reaction.traffic	= Reactor.ReactionType.Avoid;
			reaction.player = Reactor.ReactionType.Avoid;
			reaction.friend = Reactor.ReactionType.Avoid;
			reaction.rival  = Reactor.ReactionType.Avoid;
			Reactor.Create(gameObject, reaction);
			
			// The engine sound exists only if InitEngineSfx in Start got an effect, so
			// PlayEngineSfx checks for null.
			PlayEngineSfx();
		}

		public void Close()
		{
			// An escape is reported only for a vehicle that was neither destroyed nor already
			// fled, so a time-over flee is not reported twice.
			if (false == mStock.dead && false == mStock.flee)
			{
				// ~~~ 에서 ~~~ 도망쳤다.
		        HUVEscaped.EXECUTE();
			}
	        
	        mStock.Close();
		}

		public void OnEvent(IEvent iEvent)
		{
			System.Type type = iEvent.GetType();
			
			if (type == typeof(HUVTimeOver))
			{
				HUVTimeOver complete = iEvent as HUVTimeOver;
				// Every HUV registers for this event, so each one ignores it unless the event
				// names this object.
				if (gameObject != complete.huvObj)
					return;
				
				if ( false == mStock.flee && false == mStock.dead )
				{
					mStock.flee = true;
					// ~~~ 에서 ~~~ 도망쳤다.
			        HUVEscaped.EXECUTE();
				}
			}
			else if (iEvent is GameOver)
			{
				DisableAllAction();
			}
		}
		
		public void SetGeomBody(GameObject geom)
		{
			// Attaches the supplied geometry under Geometry/Body and refreshes the bounds to
			// include it before registering it with AppearBody.
			Transform transform = this.transform.Find("Geometry/Body");
			Evaluation.ASSERT(transform);

			GameObjectEx.SetParent(geom, transform);
			Utility.SetTriggerColliderRootAccessor(gameObject, geom);
			mStock.UpdateBounds();
			
			AppearBody.Add(geom, gameObject, geom.transform, mStock.iFlyweight.ID, false);
		}
		
		void OnCollisionEnter(Collision col)
		{
			Layers layer = MonoSingletonUndying<Layers>.Inst;
			int objLayer = col.gameObject.layer;
			
			if (objLayer == layer.playerLayer ||
			    objLayer == layer.friendLayer)
			{
				// A hit on a vehicle already at zero hit points deals no damage and raises no
				// events, but still plays the sounds and effects below.
				if (0 != mStock.curHitPoint)
				{
					Status status = PlayerAbilityWrapper.GetStat();
					// Damage is the player's CrashPower. The hit point setter keeps a hit that
					// overshoots at zero, so it counts as destroyed.
					mStock.curHitPoint -= status.CrashPower;
					
					HUVHitpointChanged packet = HUVHitpointChanged.Instance();
					packet.huvObj = gameObject;
					packet.isInBooster = PlayerStock.Inst.IsInBooster;
					packet.happenByPlayer = (objLayer == layer.playerLayer);
					packet.maxHP = mStock.maxHitPoint;
					packet.curHP = mStock.curHitPoint;
					packet.Execute();
					
					// With 8 hit points and crash power 4, the first hit leaves 4 and punches the
					// model, and the second reaches 0 and destroys the vehicle.
					if (0 == mStock.curHitPoint)
					{
						HUVDestroyed destroyPacket = HUVDestroyed.Instance();
						destroyPacket.iFlyweight = mStock.iFlyweight;
						destroyPacket.Execute();
						WithDraw(col);
					}
					else
					{
						mStock.InstancBoost();

						StartTween();
					}
				}
			}
			
			if (objLayer == layer.playerLayer ||
			    objLayer == layer.friendLayer)
			{
				// Created on the first player or friend hit and kept until OnDestroy releases it.
				if (null == hitSfx)
				{
					hitSfx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.HIT_HUV);
					EffectInput input = new EffectInput();
					input.Init();
					input.owner.Target = transform;
					input.location = Define.Attachement.Coordinate;
					input.managed = true;
					input.followOwner = true;
					input.pos = col.contacts[0].point;
					input.rot = Quaternion.LookRotation(Vector3.up);
					hitSfx.Open(input);
				}

				// If the bonk sound is still playing, a new HIT effect is created for this hit
				// instead of restarting the bonk.
				if (false == hitSfx.IsPlaying())
				{
					// 플레이어 한테만 Bonk 사운드 들려준다
					hitSfx.Play();
				}
				else
				{
					// hit 사운드는 fx 를 그때그때 할당받아 플레이한다
					Effect effect = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.HIT);
					EffectInput input = new EffectInput();
					input.Init();
					input.owner.Target = transform;
					input.location = Define.Attachement.Coordinate;
					input.managed = false;
					input.followOwner = true;
					input.pos = transform.position;
					input.rot = Quaternion.LookRotation(Vector3.up);
					effect.Open(input);
					effect.Play();
				}
					
				FX fxVFX = FXFactory.CREATE(Define.FxType.HitVehicle, true, true);
				// 항상 소유쟈의 아래에 존재해야 한다
				fxVFX.transform.position = col.contacts[0].point;
				fxVFX.transform.rotation = transform.rotation;
				// SetParent keeps the world position by default, so the effect stays at the
				// contact point and then moves with the vehicle.
				fxVFX.transform.SetParent(transform);
			}
		}
		
		void WithDraw(Collision col)
		{
			// The dead flag makes WithDraw run once, and it also stops Close from reporting an
			// escape.
			if (mStock.dead)
				return;
			
			mStock.dead = true;

			DisableAllAction();
			VehicleCrash crash = VehicleCrash.Create(gameObject);
			// The crash starts from the rigidbody's world centre of mass and the vehicle's forward
			// direction, using the colliding contact.
			crash.Open(Define.Car.HUV, col, rigidbody.worldCenterOfMass, tx.forward, 9000, 5, 1, 2.5f, 0f);
		}
		
		void DisableAllAction()
		{
			SemiParallelMove.Disable(gameObject);
			StayWithPlayer.Disable(gameObject);
			Reactor.Disable(gameObject);

			KeepInsideTrack.Disable(gameObject);
		}
		
		///////////////////////////////////////
		// Sound //////////////////////////////

		void InitEngineSfx()
		{
			if (null != engineSfx)
				return;

			EffectInput input = new EffectInput();
			input.Init();
			input.owner.Target = tx;
			input.location = Define.Attachement.Root;
			input.managed = true;
			input.followOwner = true;

			engineSfx = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.TRAFFIC_ENGINE);
			if (null != engineSfx)
			{
				engineSfx.Open(input);
			}
		}

		void PlayEngineSfx()
		{
			if (null == engineSfx)
				return;
			
			engineSfx.Play();
		}

		void StopEngineSfx()
		{
			if (null == engineSfx)
				return;
			
			engineSfx.Stop();
		}
		
		void DestroyAllSound()
		{
			if (null != engineSfx)
			{
				engineSfx.Stop();
				MonoSingleton<FXManager>.Inst.Release(engineSfx);
				engineSfx = null;
			}

			if (null != hitSfx)
			{
				hitSfx.Stop();
				MonoSingleton<FXManager>.Inst.Release(hitSfx);
				hitSfx = null;
			}
		}

		void StartTween()
		{
			StopTween();

			// The push is sideways only because Y and Z are zeroed: a player at smaller world X
			// gives (3,0,0), larger X gives (-3,0,0), and equal X gives zero, so there is no
			// position punch.
			Vector3 direction = tx.position - Player.Inst.transform.position;
			direction.y = 0;
			direction.z = 0;
			direction.Normalize();
			direction *= 3.0f;

			posTweenHash.Clear();
			// The position amount is applied in local space over 5 seconds; the rotation punch is
			// 25 degrees about Y over 3 seconds.
			posTweenHash.Add(iTweenKey.name, posTween);
			posTweenHash.Add(iTweenKey.amount, direction);
			posTweenHash.Add(iTweenKey.islocal, true);
			posTweenHash.Add(iTweenKey.time, 5f);
			iTween.PunchPosition(model.gameObject, posTweenHash);

			rotTweenHash.Clear();
			rotTweenHash.Add(iTweenKey.name, rotTween);
			rotTweenHash.Add(iTweenKey.y, 25f);
			rotTweenHash.Add(iTweenKey.islocal, true);
			rotTweenHash.Add(iTweenKey.time, 3f);
			iTween.PunchRotation(model.gameObject, rotTweenHash);
		}

		void StopTween()
		{
			iTween.StopByName(posTween);
			iTween.StopByName(rotTween);
		}
	}
	
} // namespace DC
