/*
 * Runs a car's movement each physics step as a small state machine kept in delegate fields. Drift
 * input, drift-zone enter and leave, and drift-end events swap mWorker between plain steering
 * workers and track-following drift workers. checkNextDrift and mReverseChecker are swapped the
 * same way, so their warnings fire once per transition. Each step, DcFixedUpdate records the
 * previous position and runs the worker. It then applies guard-rail push-back, Geometry rotation
 * smoothing and the reverse-direction check, and finally publishes a PlayerMoved event. Movement
 * state is shared with other systems through the PlayerStock singleton.
 */
using UnityEngine;

namespace RALNEZO
{
	public class MoveController : DCIngameMonoFast, EventManager.IHandler
	{
		/// <summary>
		/// Current movement step. Other methods find out which state is active by comparing it with
		/// a freshly built delegate; this works because delegate equality matches target and
		/// method, not the instance.
		/// </summary>
		Delegator.VOID mWorker;
		Delegator.VOID mReverseChecker;
		Delegator.VOID checkNextDrift;
		PlayerStock stock;
		Transform mGuardLeft;
		Transform mGuardRight;
		bool collidingWithGuardRail;
		/// <summary>
		/// Child named Geometry. AnimateRotate turns it toward geomRotTarget separately from the
		/// root, so its heading can differ from the direction of travel.
		/// </summary>
		Transform mGeom;

		protected override void DcStart()
		{
			stock = PlayerStock.Inst;
			mWorker = new Delegator.VOID( NormalWorker );
			mReverseChecker = new Delegator.VOID( WhileRegularDriving );
			checkNextDrift = new Delegator.VOID( CheckNextDrift );

			// Spawns a guard rail object and gives its GuardRail component the shared stock and
			// this transform.
			GameObject guard = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/GuidRail.prefab");
			GameObject o = GameObject.Instantiate(guard) as GameObject;
			mGuardLeft  = o.transform.FindChild("Left");
			mGuardRight = o.transform.FindChild("Right");
			Evaluation.ASSERT(mGuardLeft);
			Evaluation.ASSERT(mGuardRight);

			GuardRail guardRail = o.GetComponent<GuardRail>();
			guardRail.CarStock = stock;
			guardRail.Target = this.transform;

			mGeom = this.transform.Find("Geometry");
			Evaluation.ASSERT(mGeom);
		}

		void OnEnable()
		{
			EndDrift.Register( this );
			EnterDriftZone.Register( this );
			LeaveDriftZone.Register( this );
			DriftInput.Register( this );
			PlayerCollision.Register( this );
			PlayerPassDriftCP.Register( this );
			GameOver.Register( this );
		}

		void OnDisable()
		{
			EndDrift.Unregister( this );
			EnterDriftZone.Unregister( this );
			LeaveDriftZone.Unregister( this );
			DriftInput.Unregister( this );
			PlayerCollision.Unregister( this );
			PlayerPassDriftCP.Unregister( this );
			GameOver.Unregister( this );
		}

		void FixedUpdate()
		{
			fixedUpdate();
		}
		
		protected override void DcFixedUpdate()
		{
			// Must come first: DriftWorker moves from prevPos, and worldDelta and the debug path
			// lines are measured from it.
			stock.prevPos = this.transform.position;
			mWorker();
			checkNextDrift();
			KeepInsideTrack();
			AnimateRotate();
			mReverseChecker();
            double totalMoved = stock.TotalMoved;
            PlayerMoved pm = PlayerMoved.Instance();
            pm.totalMoved = totalMoved;
            pm.speed = stock.curSpeed;
            pm.curPos = this.transform.position;
            pm.nextCheckPointIndex = stock.nextCheckPontIndex;
			pm.nextCheckPointPos = stock.nextCheckPontPos;
			pm.checkPointInterval = MonoSingletonUndying<Pref>.Inst.checkPoint.distance;
            pm.Execute();
			// Holds the car on the ground plane after every move this step, including push-back
			// and wrong-way snapping.
			Vector3 pos = transform.position;
			pos.y = 0f;
			transform.position = pos;
		}

		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is EndDrift )
				OnEndDrift();
			else if( iEvent is EnterDriftZone )
				OnEnterDriftZone();
			else if( iEvent is LeaveDriftZone )
				OnLeaveDriftZone();
			else if( iEvent is PlayerPassDriftCP && MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection )
			{
				var iev = iEvent as PlayerPassDriftCP;
				if( iev.isNewConer )
				{
					OnPlayerPassDriftCP();
				}
			}
			else if( iEvent is DriftInput )
			{
				var iev = iEvent as DriftInput;
				OnDriftInput( iev.input );
			}
			else if( iEvent is PlayerCollision )
			{
				var iev = iEvent as PlayerCollision;
				OnPlayerCollision( iev.col, iev.colState, iev.drift );
			}
			else if( iEvent is GameOver )
			{
				// Removes only this component; Unity then calls OnDisable, which unregisters every
				// handler.
				Destroy( this );
			}
			else
				Evaluation.ASSERT(false);
		}

		public void DoDrift( Delegator.VOID worker )
		{
			mWorker = worker;
			StartDrift.EXECUTE();
		}

		public void OnEndDrift()
		{
			stock.braking = 0f;
			// A perfect drift that ends raises PerfectDrift before the worker falls back to
			// NormalWorker.
			if( mWorker == new Delegator.VOID(PerfectDriftWorker) )
				PerfectDrift.EXECUTE();
			mWorker = new Delegator.VOID( NormalWorker );
		}

		void KeepInsideTrack()
		{
			if( !collidingWithGuardRail )
				return;

			float curDistFromCenterline		= stock.cell.DistanceFromCenterLine( stock.transform.position );
			float touchDistFromCenterline	= stock.distFromCenterLineOnImpact;

			float distAbs				= Mathf.Abs( curDistFromCenterline );
			float limitDistAbs			= Mathf.Abs( touchDistFromCenterline );

			// The lateral distance recorded at impact acts as a limit. For example, impact at 2.0
			// and now at -2.5 gives a 0.5 push along +right, back toward the centerline.
			if( distAbs <= limitDistAbs )
			{
				return;
			}

			Vector3 pushBackDirection = stock.transform.right;

			if( 0 < curDistFromCenterline )
				pushBackDirection *= -1;
			
			float pushBackMagnitude = distAbs - limitDistAbs;
			pushBackDirection *= pushBackMagnitude;
			transform.position += pushBackDirection;
		}

		void OnDriftInput( Define.UserInput input )
		{
			// Once a drift or failed drift is running, further inputs are ignored until the worker
			// resets.
			if( mWorker == new Delegator.VOID( FailedDriftWorker ) ||
			    mWorker == new Delegator.VOID( NormalDriftWorker ) ||
			    mWorker == new Delegator.VOID( PerfectDriftWorker ) )
				return;

			switch( input )
			{
			// Before a zone, input is queued as a Wait* worker, and a later input overwrites the
			// queued one. Inside a zone (WaitingAnyDriftWorker) it takes effect at once.
			case Define.UserInput.BadDrift:
				if( mWorker != new Delegator.VOID( FailedDriftWorker ) )
				{
					if( mWorker == new Delegator.VOID( WaitingAnyDriftWorker ) )
						mWorker = new Delegator.VOID( FailedDriftWorker );
					else
						mWorker = new Delegator.VOID( WaitFailedDriftWorker );
				}
				break;
			case Define.UserInput.NormalDrift:
				if( mWorker != new Delegator.VOID( NormalDriftWorker ) )
				{
					if( mWorker == new Delegator.VOID( WaitingAnyDriftWorker ) )
						DoDrift( new Delegator.VOID( NormalDriftWorker ) );
					else
						mWorker = new Delegator.VOID( WaitNormalDriftWorker );
				}
				break;
			case Define.UserInput.PerfectDrift:
				if( mWorker != new Delegator.VOID( PerfectDriftWorker ) )
				{
					if( mWorker == new Delegator.VOID( WaitingAnyDriftWorker ) )
						DoDrift( new Delegator.VOID( PerfectDriftWorker ) );
					else
						mWorker = new Delegator.VOID( WaitPerfectDriftWorker );
				}
				break;
			default:
				break;
			}
		}

		void OnEnterDriftZone()
		{
			if( MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection )
				checkNextDrift = new Delegator.VOID( CheckNextDrift );
			else
				checkNextDrift = new Delegator.VOID( RALNEZO.Delegator.DoNothing );
			
			// Debug auto-drift forces a perfect drift and ignores any queued input.
			if( MonoSingletonUndying<Pref>.Inst.debug.autoDrift )
			{
				DoDrift( new Delegator.VOID( PerfectDriftWorker ) );
				return;
			}

			// A queued input is resolved on entry; with nothing queued, the zone waits for input.
			if( mWorker == new Delegator.VOID( WaitFailedDriftWorker ) )
				mWorker = new Delegator.VOID( FailedDriftWorker );
			else if( mWorker == new Delegator.VOID( WaitNormalDriftWorker ) )
				DoDrift( new Delegator.VOID( NormalDriftWorker ) );
			else if( mWorker == new Delegator.VOID( WaitPerfectDriftWorker ) )
				DoDrift( new Delegator.VOID( PerfectDriftWorker ) );
			else
				mWorker = new Delegator.VOID( WaitingAnyDriftWorker );
		}
		void OnPlayerPassDriftCP()
		{
			if( MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection )
				checkNextDrift = new Delegator.VOID( CheckNextDrift );
		}

		void OnLeaveDriftZone()
		{
			// Only a running drift raises EndDrift. Every state, queued inputs included, falls
			// back to NormalWorker and the drift sign is re-armed.
			if( mWorker == new Delegator.VOID( NormalDriftWorker ) ||
			    mWorker == new Delegator.VOID( PerfectDriftWorker ) )
				EndDrift.EXECUTE();

			checkNextDrift = new Delegator.VOID( CheckNextDrift );
			mWorker = new Delegator.VOID( NormalWorker );
		}

		public void OnPlayerCollision( GameObject colObj, Define.ColState colState, bool drift )
		{
			int layer = colObj.layer;
			int guardRailLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;

			if( guardRailLayer != layer )
				return;

			// Enter stores the distance that KeepInsideTrack uses as its limit; Exit stops the
			// push-back.
			if( colState == Define.ColState.Enter )
			{
				CalcDistFromCenerline();
				collidingWithGuardRail = true;
			}
			else if( colState == Define.ColState.Stay )
				collidingWithGuardRail = true;
			else if( colState == Define.ColState.Exit )
				collidingWithGuardRail = false;
		}

		void CalcDistFromCenerline()
		{
			stock.distFromCenterLineOnImpact = stock.cell.DistanceFromCenterLine( stock.transform.position );
			Dev.Draw.Circle( stock.transform.position, 0.5f, Color.red, 10f );
		}

		void AnimateRotate()
		{
			// With headingSpeed 5 and deltaTime 0.02, Geometry moves 10% of the way toward the
			// target each step; the factor is capped at a full snap.
			mGeom.rotation = Quaternion.Slerp( mGeom.rotation, stock.geomRotTarget, Mathf.Clamp01( MonoSingletonUndying<Pref>.Inst.drift.headingSpeed * Time.deltaTime ) );
		}

		void NormalWorker()
		{
			Transform trans = stock.transform;
			stock.UpdateSpeed();

			// Outside drift, Geometry aims at the root's own heading.
			stock.geomRotTarget = trans.rotation;

			var speed = stock.curSpeed;
			
			// For a stopped car the deltas are zeroed, and movement and the wrong-way check are
			// skipped.
			if( speed < float.Epsilon )
			{
				stock.worldDelta = Vector3.zero;
				stock.angleDelta = 0f;
				return;
			}

			float dir = CalcMoveDir();
			
			Vector3 newDir = Utility.DirToVector( dir );
			float translation = speed * Time.deltaTime;
			Vector3 v = newDir * translation;

			// The inverse is taken before the move so that geomDelta measures how far Geometry's
			// world rotation changed over this step.
			Quaternion prevGeomRot = Quaternion.Inverse(mGeom.rotation);
			
			stock.worldDelta = v;
			trans.rotation = Utility.DirToQuaternion( newDir );
			trans.Translate( v, Space.World );
			// Track length minus what remains ahead of the new position.
			stock.posInfo.centralDist = stock.cell.track.lengthAbs - stock.cell.RemainedAbs( trans.position );
			
			if( MonoSingletonUndying<Pref>.Inst.debug.drawPlayerPath )
			{
				Dev.Draw.Line( stock.prevPos, trans.position, Color.blue, 10f );
				Dev.Draw.Circle( trans.position, 0.05f, Color.green, 10f );
			}
			
			Quaternion geomDelta = prevGeomRot * mGeom.rotation;
			stock.angleDelta = Utility.DirToDegree( geomDelta * Vector3.forward );
			stock.posInfo.shiftDist = stock.cell.DistanceFromCenterLine( trans.position );
			
			CheckWrongWay();
		}
		
		void CheckWrongWay()
		{
			Vector3 snapPos, tangent;
			
			if( !stock.cell.SnapToCenter( transform.position, out snapPos, out tangent ) )
				return;
			
			// A negative dot means the car faces against the track tangent, so it is snapped to
			// the centerline and turned to face along it.
			var dot = Vector3.Dot( tangent, transform.forward );
			
			if( dot < 0f )
			{
				transform.position = snapPos;
				transform.LookAt( snapPos + tangent );
			}
		}

		/// <summary>
		/// The Wait*, WaitingAny and Failed workers steer exactly like NormalWorker; the separate
		/// methods only mark the state for delegate comparisons.
		/// </summary>
		void WaitingAnyDriftWorker()
		{
			NormalWorker();
		}

		void WaitFailedDriftWorker()
		{
			NormalWorker();
		}

		void WaitNormalDriftWorker()
		{
			NormalWorker();
		}

		void WaitPerfectDriftWorker()
		{
			NormalWorker();
		}

		void FailedDriftWorker()
		{
			NormalWorker();
		}

		void NormalDriftWorker()
		{
			DriftWorker();
		}

		void PerfectDriftWorker()
		{
			DriftWorker();
		}

		void DriftWorker()
		{
			var driftPref = MonoSingletonUndying<Pref>.Inst.drift;
			var trans = stock.transform;
			
			stock.UpdateSpeed();
			var speed = stock.curSpeed;
			
			if( speed < float.Epsilon )
			{
				stock.worldDelta = Vector3.zero;
				stock.angleDelta = 0f;
				return;
			}
			
			float translation = speed * Time.deltaTime;
			Quaternion tanDir = Quaternion.identity;
			
			var info = stock.posInfo;
			// Drift follows the track: the car advances by translation along the cell from
			// prevPos, parallel to the centerline, and takes the tangent rotation there.
			trans.position = stock.cell.ParallelMove( stock.prevPos, translation, ref info, out tanDir );
			stock.posInfo.shiftDist = stock.cell.DistanceFromCenterLine( trans.position );
			
			// Wheel input above 0.1 nudges the car sideways, using the same per-step cap as
			// CalcMoveDir, scaled by 0.2.
			if( 0.1f < Mathf.Abs( stock.LocalWheelDir ) )
			{
				float sign = stock.LocalWheelDir < 0f ? -1f : 1f;
				float dir = Mathf.Abs( stock.LocalWheelDir * Time.deltaTime );
				float max = MonoSingletonUndying<Pref>.Inst.player.drive.angularSpeed * Time.deltaTime;
				dir = Mathf.Min( dir, max ) * sign;
				
				trans.position += trans.right * dir * 0.2f;
			}
			
			if( MonoSingletonUndying<Pref>.Inst.debug.drawPlayerPath )
			{
				Color c = Color.black;
				
				if( float.Epsilon < stock.braking )
					c = Color.red;
				
				Dev.Draw.Line( stock.prevPos, trans.position, c, 10f );
				Dev.Draw.Circle( trans.position, 0.05f, Color.yellow, 10f );
			}
			
			// The root snaps to the tangent while Geometry's world rotation is restored, so the
			// body keeps its drift angle.
			Quaternion geomRot = mGeom.rotation;
			trans.rotation = tanDir;
			mGeom.rotation = geomRot;
			
			// angleDelta is Geometry's heading relative to the track tangent.
			Quaternion delta = mGeom.rotation * Quaternion.Inverse( trans.rotation );
			stock.worldDelta = trans.position - stock.prevPos;
			stock.angleDelta = Utility.DirToDegree( delta * Vector3.forward );
			
			// Look-ahead distance: predicSec 0.5 at speed 20 gives 10, which is then clamped into
			// the min/max range. The tangent at that point becomes the Geometry target.
			float predicDist = driftPref.predicSec * stock.curSpeed;
			predicDist = Mathf.Clamp( predicDist, driftPref.predicMinDist, driftPref.predicMaxDist );
			
			CarStock.PositionInfo predicInfo = new CarStock.PositionInfo();
			Quaternion predicRot = Quaternion.identity;
			
			stock.cell.ParallelMove( trans.position, predicDist, ref predicInfo, out predicRot );
			
			stock.geomRotTarget = predicRot;
		}

		void CheckNextDrift()
		{
			bool toRight;
			Vector3 driftCPStart;
			
			float dist = MonoSingleton<DriftPath>.Inst.GetNextDistance( out toRight, out driftCPStart );
			
			float speed = stock.curSpeed;
			
			// Guards the division below against a stopped car.
			if( speed < 0.001f )
				return;
			
			float sec = dist / speed;
			
			// For example, 30 ahead at speed 15 gives 2 seconds. Under showSignBeforeSec the sign
			// is raised, and this check switches itself off until a zone or checkpoint event
			// re-arms it.
			if( 0.001f < dist && sec < MonoSingletonUndying<Pref>.Inst.drift.inputArea.showSignBeforeSec )
			{
				var youCanDrift = YouCanDrift.Instance();
				youCanDrift.can = true;
				youCanDrift.distance = dist;
				youCanDrift.playerPos = transform.position;
				youCanDrift.startPos = driftCPStart;
				youCanDrift.toRight = toRight;
				youCanDrift.Execute();
				checkNextDrift = new Delegator.VOID( Delegator.DoNothing );
			}
		}
		
		float CalcMoveDir()
		{
			// The turn per step is capped by angularSpeed. LocalWheelDir -90, deltaTime 0.02 and
			// angularSpeed 60 give 1.8, capped to 1.2, so -1.2 degrees is added to the current
			// yaw.
			float sign = stock.LocalWheelDir < 0f ? -1f : 1f;
			float dir = Mathf.Abs( stock.LocalWheelDir * Time.deltaTime );
			float max = MonoSingletonUndying<Pref>.Inst.player.drive.angularSpeed * Time.deltaTime;
			dir = Mathf.Min( dir, max ) * sign;
			dir += transform.eulerAngles[1];
			return dir;
		}

		bool CheckReverseDriving()
		{
			var cell = stock.cell;

			// With no cell, reverse is reported as false and stock.reverseDrive keeps its old
			// value.
			if( null == cell )
				return false;

			var dirIndex = cell.transform.InverseTransformPoint( transform.position );
			stock.reverseDrive = cell.track.IsOnReversSide( dirIndex );

			return stock.reverseDrive;
		}

		/// <summary>
		/// Raises EnterReverseDrive once when reverse starts, then hands checking to
		/// WhileReverseDriving, which hands it back when reverse ends.
		/// </summary>
		void WhileRegularDriving()
		{
			bool reverseDrive = CheckReverseDriving();

			if( !reverseDrive )
				return;
			
			EnterReverseDrive.EXECUTE();
			mReverseChecker = new Delegator.VOID( WhileReverseDriving );
		}
		void WhileReverseDriving()
		{
			bool reverseDrive = CheckReverseDriving();

			if( reverseDrive )
				return;

			EnterReverseDrive.EXECUTE();
			mReverseChecker = new Delegator.VOID( WhileRegularDriving );
		}
	}
}
