/*
 * Drives the chase camera that follows the player car. On each FixedUpdate it eases a position
 * behind the player, aims at a point ahead that moves with speed, rolls with the player's steering
 * and then adds a random shake offset. Events registered in OnEnable and routed through OnEvent
 * change this behaviour: they swap the active CameraPref.Mode for drift or normal driving, set
 * shake targets for high speed and booster, tween a distance-damping multiplier and punch the
 * camera on some collisions. originalPos is shared state: CalcOriginalPos rewrites it and Shake
 * then reads it. Post effects on the same object are configured from BinaryProperty keys and can
 * be changed through the "glow" console command.
 */
using UnityEngine;
using System.Collections;
using RALNEZO.Console;

namespace RALNEZO
{
    public class CameraControl2
        : MonoBehaviour
        , EventManager.IHandler
    {
        # region Private Variable

        /// <summary> 좌우 회전 흔들림에 의해, 원래 위치의 벡터 변화를 의미 한다. </summary>
        private Vector3         shakeDelta = Vector3.zero;

        /// <summary> 카메라 위치를 이전으로 잡을때 필요하다. </summary>
        private Vector3         mPrevLook = Vector3.zero;

        /// <summary>
        /// Root transform of PlayerStock, cached in Start. InitPos and CalcLookAt place the camera
        /// relative to it, and CalcOriginalPos uses it unless followMesh is set.
        /// </summary>
        private Transform       playerTx = null;

        /// <summary> 차체 로드 후 만들어지는 결과를 가지고 있는 곳. Model </summary>
        private Transform       playerMeshTx = null;

        /// <summary> 여러가지 세팅이 이곳에 있다. </summary>
        private CameraPref.Mode             param;


        #region Camera Position
        /// <summary> 카메라가 처음 배치된 위치. </summary>
        private Vector3         originalPos;

        /// <summary> 플레이어의 mesh 가 카메라를 향해 보고있는 Vector 이다. </summary>
        private Vector3         curForward;
        #endregion Camera Position


        #region Roll
        /// <summary> 회전 할 때 stock에 deltaAngle 을 가지고 계산하여 </summary>
        private float           rollTarget;

        /// <summary> 보간된 roll 값 </summary>
        private float           curRoll;
        #endregion Roll


        #region Warm up
        /// <summary> 부스터 웜업 계산시, 카메라 거리 시작점에서 곱해지는 보정치. </summary>
        public float    approachOnBoostWarmup;
        /// <summary> 웜업 스피드 </summary>
        public float    approachOnBoostWarmupSpeed;
        #endregion Warm up


        // Perform Multi
        private bool            isInHighSpeed = false;
        /// <summary>
        /// High speed and booster are tracked separately, so leaving one state zeroes shakeTarget
        /// only if the other state is not also active.
        /// </summary>
        private bool            isInBooster = false;

        /// <summary>
        /// Amplitude that curShake moves toward. It is set to maxShake while either state is
        /// active, otherwise 0.
        /// </summary>
        private float           shakeTarget = 0.0f;
        /// <summary>
        /// Per-axis limit on shakeDelta. Shake moves it linearly toward shakeTarget at
        /// param.shake.damp units per second.
        /// </summary>
        private float           curShake = 0.0f;


        #region For TWEEN
        /// <summary>
        /// Fixed tween name, so iTween.StopByName can cancel a running punch before a new one
        /// starts and when the camera is disabled or the application quits.
        /// </summary>
        private string          punchCameraTween = "PunchCamera";
        /// <summary>
        /// Argument table reused for every punch. It is cleared before each fill.
        /// </summary>
        private Hashtable       punchTween = new Hashtable();

        /// <summary>
        /// Multiplies posRef.distanceDamp in CalcOriginalPos. It rests at 1 and is tweened over one
        /// second to boosterDampMult on boost start and back to 1 on boost end.
        /// </summary>
        private float           boosterDampMulti = 1.0f;
        private string          boosterDampMultiTween = "boosterDampMulti";
        /// <summary>
        /// iTween calls the method with this name through onupdate with each tweened value, so it
        /// must match OnTweenBoosterDampMulti.
        /// </summary>
        private string          boosterDampMultiCallback = "OnTweenBoosterDampMulti";
        private Hashtable       boosterdmpTween = new Hashtable();
        #endregion For TWEEN

        # endregion Private Variable

        # region Unity Event

        /// <summary>
        /// Requires a child named "Geometry" under the player (asserted). Starts in the normal
        /// mode, places the camera once with InitPos and applies the post-effect settings.
        /// </summary>
        private void Start()
        {
            this.playerTx = PlayerStock.Inst.gameObject.transform;
            this.playerMeshTx = this.playerTx.Find("Geometry");
            Evaluation.ASSERT(this.playerMeshTx);

            this.param = MonoSingletonUndying<Pref>.Inst.cam.normal;
            InitPos();
            InitPostEffect();
        }

        /// <summary>
        /// All ten event types are delivered to OnEvent. OnDisable must unregister the same set.
        /// </summary>
        private void OnEnable()
        {
            StartDrift.Register(this);
            EndDrift.Register(this);
            HighSpeedEnter.Register(this);
            HighSpeedLeave.Register(this);
            BoostWarmUp.Register(this);
            BoostStart.Register(this);
            BoostEnd.Register(this);
            PlayerCollision.Register(this);
            ConsoleEvent.Register(this);
            BinaryPropertyUpdated.Register(this);
        }

        /// <summary>
        /// Besides unregistering, stops both named tweens so no punch or damp tween keeps running
        /// on a disabled camera.
        /// </summary>
        private void OnDisable()
        {
            StartDrift.Unregister(this);
            EndDrift.Unregister(this);
            HighSpeedEnter.Unregister(this);
            HighSpeedLeave.Unregister(this);
            BoostWarmUp.Unregister(this);
            BoostStart.Unregister(this);
            BoostEnd.Unregister(this);
            PlayerCollision.Unregister(this);
            ConsoleEvent.Unregister(this);
            BinaryPropertyUpdated.Unregister(this);

            iTween.StopByName(this.punchCameraTween);

            iTween.StopByName(this.boosterDampMultiTween);
        }

        private void OnApplicationQuit()
        {
            iTween.StopByName(this.punchCameraTween);

            iTween.StopByName(this.boosterDampMultiTween);
        }

        private void OnDestroy()
        {
            this.punchTween = null;
            this.boosterdmpTween = null;
        }

        # endregion Unity Event

        # region EventManager.IHandler Methods

        /// <summary>
        /// Most events are matched by their exact runtime type. BoostWarmUp and
        /// BinaryPropertyUpdated are tested with `is`, so subclasses of those two also match. Any
        /// other type reaches the assert.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            if (typeof(StartDrift) == iEvent.GetType())
            {
                OnStartDrift();
            }
            else if (typeof(EndDrift) == iEvent.GetType())
            {
                OnEndDrift();
            }
            else if (typeof(HighSpeedEnter) == iEvent.GetType())
            {
                OnHighSpeedEnter();
            }
            else if (typeof(HighSpeedLeave) == iEvent.GetType())
            {
                OnHighSpeedLeave();
            }
            else if (iEvent is BoostWarmUp)
            {
                OnBoostWarmup();
            }
            else if (typeof(BoostStart) == iEvent.GetType())
            {
                OnBoostStart();
            }
            else if (typeof(BoostEnd) == iEvent.GetType())
            {
                OnBoostEnd();
            }
            else if (typeof(PlayerCollision) == iEvent.GetType())
            {
                PlayerCollision cEvent = iEvent as PlayerCollision;
                OnPlayerCollision(cEvent.col, cEvent.colState, cEvent.drift);
            }
            else if (typeof(ConsoleEvent) == iEvent.GetType())
            {
                ConsoleEvent cEvent = iEvent as ConsoleEvent;
                // Only console events of the CommandInput kind are processed; other kinds are
                // ignored.
                if (Define.ConsoleAction.CommandInput != cEvent.consoleType)
                {
                    return;
                }

                ProcessConsoleCommand(cEvent.command, cEvent.args);
            }
            else if (iEvent is BinaryPropertyUpdated)
            {
                // Reapplies every post-effect setting whenever the binary properties change.
                InitPostEffect();
            }
            else
            {
                Evaluation.ASSERT(false);
            }
        }

        # endregion EventManager.IHandler Methods

        # region Event Methods

        /// <summary>
        /// Replaces the whole parameter set, so from the next FixedUpdate the position, look, roll
        /// and shake values come from the drift mode. Shake flags that are already set stay as they
        /// are.
        /// </summary>
        public void OnStartDrift()
        {
            this.param = MonoSingletonUndying<Pref>.Inst.cam.drift;
        }

        public void OnEndDrift()
        {
            this.param = MonoSingletonUndying<Pref>.Inst.cam.normal;
        }

        /// <summary>
        /// When the current mode has onHighSpeed off, this returns without setting isInHighSpeed,
        /// so no high-speed shake starts.
        /// </summary>
        public void OnHighSpeedEnter()
        {
            if (false == this.param.shake.onHighSpeed)
            {
                return;
            }

            this.isInHighSpeed = true;
            this.shakeTarget = this.param.shake.maxShake;
        }

        /// <summary>
        /// For example, leaving high speed during a boost keeps shakeTarget at maxShake. It drops
        /// to 0 only once both flags are false.
        /// </summary>
        public void OnHighSpeedLeave()
        {
            this.isInHighSpeed = false;
            if (false == this.isInBooster)
            {
                this.shakeTarget = 0.0f;
            }
        }

        /// <summary>
        /// FixedUpdate adds this speed to approachOnBoostWarmup every step, clamped to [0,
        /// maxOffset]. The result shortens the wanted camera distance.
        /// </summary>
        public void OnBoostWarmup()
        {
            this.approachOnBoostWarmupSpeed = MonoSingletonUndying<Pref>.Inst.cam.boosterWarmup.forwardSpeed;
        }

        /// <summary>
        /// The warmup speed switches to backwardSpeed before the onBooster check, so the offset
        /// changes even when booster shake is disabled. The shake and the damp tween start only
        /// when onBooster is true.
        /// </summary>
        public void OnBoostStart()
        {
            this.approachOnBoostWarmupSpeed = MonoSingletonUndying<Pref>.Inst.cam.boosterWarmup.backwardSpeed;

            if (false == this.param.shake.onBooster)
            {
                return;
            }

            this.isInBooster = true;
            this.shakeTarget = this.param.shake.maxShake;

            // Stops any running damp tween so the new tween starts from the current
            // boosterDampMulti value and does not jump.
            iTween.StopByName(this.boosterDampMultiTween);

            this.boosterdmpTween.Clear();
            this.boosterdmpTween.Add(iTweenKey.name, this.boosterDampMultiTween);
            this.boosterdmpTween.Add(iTweenKey.from, this.boosterDampMulti);
            this.boosterdmpTween.Add(iTweenKey.to, MonoSingletonUndying<Pref>.Inst.cam.boosterDampMult);
            this.boosterdmpTween.Add(iTweenKey.time, 1.0f);
            this.boosterdmpTween.Add(iTweenKey.onupdate, this.boosterDampMultiCallback);

            iTween.ValueTo(base.gameObject, this.boosterdmpTween);
        }

        /// <summary>
        /// Receives each value iTween produces for the damp tween.
        /// </summary>
        public void OnTweenBoosterDampMulti(float v)
        {
            this.boosterDampMulti = v;
        }

        /// <summary>
        /// Always tweens the multiplier back to 1 from its current value, even when OnBoostStart
        /// returned early. The shake target clears only if high speed is also inactive.
        /// </summary>
        public void OnBoostEnd()
        {
            this.isInBooster = false;
            if (false == this.isInHighSpeed)
            {
                this.shakeTarget = 0.0f;
            }

            iTween.StopByName(this.boosterDampMultiTween);

            this.boosterdmpTween.Clear();
            this.boosterdmpTween.Add(iTweenKey.name, this.boosterDampMultiTween);
            this.boosterdmpTween.Add(iTweenKey.from, this.boosterDampMulti);
            this.boosterdmpTween.Add(iTweenKey.to, 1.0f);
            this.boosterdmpTween.Add(iTweenKey.time, 1.0f);
            this.boosterdmpTween.Add(iTweenKey.onupdate, this.boosterDampMultiCallback);

            iTween.ValueTo(base.gameObject, this.boosterdmpTween);
        }

        /// <summary>
        /// Reacts only to collision Enter. Drifting, or an active Shield or SkidRush ability,
        /// suppresses the punch. Only the traffic and HUV layers produce a punch.
        /// </summary>
        public void OnPlayerCollision(GameObject colObj, Define.ColState colState, bool drift)
        {
            if (Define.ColState.Enter != colState)
            {
                return;
            }

            bool bUnlock = false;
            if (drift ||
                PlayerAbilityWrapper.IsExist(Ability.Type.Shield) ||
                PlayerAbilityWrapper.IsExist(Ability.Type.SkidRush))
            {
                bUnlock = true;
            }

            if (bUnlock)
            {
                return;
            }

            int objLayer = colObj.layer;
            int trafficLayer = MonoSingletonUndying<Layers>.Inst.trafficLayer;
            int HUVlayer = MonoSingletonUndying<Layers>.Inst.HUVLayer;
            int guardRailLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;
            int rivalLayer = MonoSingletonUndying<Layers>.Inst.rivalLayer;
            // Random direction of length 0.5, halved again below to 0.25 before it is used as the
            // punch amount.
            Vector3 rand = UnityEngine.Random.onUnitSphere * 0.5f;

            // Guard rail and rival layers pass this test but are rejected by the next one, so they
            // never punch the camera.
            if (trafficLayer != objLayer
                && HUVlayer != objLayer
                && guardRailLayer != objLayer
                && rivalLayer != objLayer)
            {
                return;
            }

            if (trafficLayer != objLayer
                && HUVlayer != objLayer)
            {
                return;
            }

            rand *= 0.5f;
            iTween.StopByName(this.punchCameraTween);

            this.punchTween.Clear();
            this.punchTween.Add(iTweenKey.name, this.punchCameraTween);
            this.punchTween.Add(iTweenKey.amount, rand);
            this.punchTween.Add(iTweenKey.islocal, true);
            this.punchTween.Add(iTweenKey.time, 1.0f);
            // Punches the local position for one second. FixedUpdate sets the world position on
            // every step as well.
            iTween.PunchPosition(base.gameObject, this.punchTween);
        }
   
        # endregion Event Methods

        /// <summary>
        /// Order matters. The warmup offset is integrated first, then the chase position is
        /// computed. Position is set before LookAt because LookAt aims from the current position.
        /// Roll is applied after aiming, and the shake offset is added last so it moves the camera
        /// without changing its orientation. Time.deltaTime returns the fixed step inside
        /// FixedUpdate.
        /// </summary>
        private void FixedUpdate()
        {
            this.approachOnBoostWarmup += this.approachOnBoostWarmupSpeed * Time.deltaTime;
            // Example: with maxOffset 2, a value of 1.9, speed 3 and a step of 0.02, the result is
            // 1.96. A further step would exceed 2 and is clamped to 2. A negative speed bottoms
            // out at 0.
            this.approachOnBoostWarmup = Mathf.Max(0.0f, Mathf.Min(this.approachOnBoostWarmup, MonoSingletonUndying<Pref>.Inst.cam.boosterWarmup.maxOffset));

            this.originalPos = CalcOriginalPos();
            {
                PlayerStock pStockRef = PlayerStock.Inst;
                this.rollTarget = pStockRef.angleDelta;
            }

            this.rollTarget *= this.param.roll.amplification;
            // Example: angleDelta 0.5 with amplification 10 gives 5. With maxRoll 3 this clamps to
            // 3 degrees.
            this.rollTarget = Mathf.Clamp(this.rollTarget, -this.param.roll.maxRoll, this.param.roll.maxRoll);
            // The lerp factor is damp times the step. Once that product reaches 1, curRoll snaps
            // to the target.
            this.curRoll = Mathf.Lerp(this.curRoll, this.rollTarget, this.param.roll.damp * Time.deltaTime);

            base.transform.position = this.originalPos;
            base.transform.LookAt(CalcLookAt(), this.playerTx.up);
            // Rolls around the camera's own viewing axis in world space, after LookAt, so the view
            // tilts without changing its aim.
            base.transform.Rotate(base.transform.forward, this.curRoll, Space.World);
            // Shake reads the originalPos set above and returns it plus the clamped shake offset.
            base.transform.position = Shake();
        }


        # region Private Method

        /// <summary>
        /// Places the camera at (0, height, -distance) in the player's local frame, rotated into
        /// world space by TransformDirection. Height includes the top of the car's bounds.
        /// curForward starts as the player's forward so the first CalcOriginalPos step has no
        /// swing.
        /// </summary>
        private void InitPos()
        {
            CameraPref.Mode.Position poseRef = param.pos;
            float height = poseRef.height + PlayerStock.Inst.bounds.max.y;
            float dist = poseRef.distance;

            Vector3 pos = new Vector3(0.0f, height, -dist);
            pos = playerTx.TransformDirection(pos);
            originalPos = playerTx.position + pos;

            curForward = playerTx.forward;
        }

        /// <summary>
        /// Eases height and horizontal distance separately. Distance is measured in the XZ plane
        /// from the current camera position to the target. Example: distance 6 with warmup offset 1
        /// gives a wanted distance of 5. With a current distance of 6, multiplier 1 × distanceDamp
        /// 5 and a step of 0.02, the result is lerp(6, 5, 0.1) = 5.9.
        /// </summary>
        private Vector3 CalcOriginalPos()
        {
            #region Prepare
            Transform targetTx = this.playerTx;
            CameraPref prefCameraRef = MonoSingletonUndying<Pref>.Inst.cam;

            CameraPref.Mode.Position posRef = this.param.pos;

            // follow target setting.
            if (prefCameraRef.followMesh)
            {
                // With followMesh set, the camera follows the Geometry child transform instead of
                // the player root.
                targetTx = this.playerMeshTx;
            }
            #endregion Prepare

            float curHeight = this.originalPos.y;
            float wantedHeight = posRef.height + PlayerStock.Inst.bounds.max.y;
            float height = Mathf.Lerp(curHeight, wantedHeight, posRef.heightDamp * Time.deltaTime);
            
            Vector2 xzPos = new Vector2(targetTx.position.x, targetTx.position.z);
            Vector2 xzCamPos = new Vector2(this.originalPos.x, this.originalPos.z);

            float dist = UnityEngine.Vector2.Distance(xzCamPos, xzPos);            // distance from position to target.

            float wantedDist = posRef.distance - this.approachOnBoostWarmup;
            float multipler = this.boosterDampMulti * posRef.distanceDamp;
            dist = Mathf.Lerp(dist, wantedDist, multipler * Time.deltaTime);

            // curForward lags behind the target's forward by rotateDamp. The camera sits along its
            // negative direction, so turns swing the camera around gradually.
            this.curForward = Vector3.Lerp(this.curForward, targetTx.forward, prefCameraRef.rotateDamp * Time.deltaTime);
            Vector3 pos = curForward * -dist;
            // y is set to the eased height and the target's position is then added to the whole
            // vector.
            pos.y = height;
            pos += targetTx.position;
            this.originalPos = pos;

            return this.originalPos;
        }

        /// <summary>
        /// Speed is clamped to the fastest look speed (km/h converted with Utility.KMH2MSec), so
        /// fRatio stays in [0, 1]. For example, at half that speed fRatio is 0.5 and the look
        /// offset lies halfway, by slerp, between the slowest and fastest offsets.
        /// </summary>
        private Vector3	CalcLookAt()
		{
            float fCurPlayerSpeed;
            float   fFastestPerf = Utility.KMH2MSec(this.param.look.fastestKM);

            {
                fCurPlayerSpeed = PlayerStock.Inst.curSpeed;
                fCurPlayerSpeed = Mathf.Min(fCurPlayerSpeed, fFastestPerf);
            }

            float   fRatio = fCurPlayerSpeed / fFastestPerf;

			float		playerHeight = PlayerStock.Inst.bounds.max.y;                       // For ground check.
			Vector3		slowestDir = Vector3.zero;                                          // since we already know a destination right behind from the camera,
			slowestDir.z = param.look.slowest.distance;                                             // we don't need a matrix manipulation to transform outDir.
			slowestDir.y = param.look.slowest.height + playerHeight;

			Vector3		fastestDir = Vector3.zero;
			fastestDir.z = param.look.fastest.distance;
			fastestDir.y = param.look.fastest.height + playerHeight;

			Vector3		lookDir = Vector3.Slerp(slowestDir, fastestDir, fRatio);        // make an lookat position as you wish.
            // Damping happens in the player's local frame before TransformDirection, so mPrevLook
            // holds a local offset and rotating the car does not make the target lag.
            lookDir = Vector3.Lerp(this.mPrevLook, lookDir, this.param.look.damp * Time.deltaTime);
            this.mPrevLook = lookDir;

			lookDir = playerTx.TransformDirection(lookDir);
			return playerTx.position + lookDir;
		}

        /// <summary>
        /// high speed
        /// booster
        /// </summary>
        private Vector3 Shake()
        {
            // curShake moves toward shakeTarget by at most damp × step per call, so amplitude
            // ramps in and out linearly.
            this.curShake = Mathf.MoveTowards(this.curShake, this.shakeTarget, this.param.shake.damp * Time.deltaTime);
            Vector3 delta = Vector3.zero;

            // New random steps of up to ±randLength per axis are added only while boosting or at
            // high speed, so the offset wanders as a random walk.
            if (isInBooster || 
                isInHighSpeed)
            {
                float negativeLength = -param.shake.randLength;
                float length = param.shake.randLength;

                delta.x = UnityEngine.Random.Range(negativeLength, length);
                delta.y = UnityEngine.Random.Range(negativeLength, length);
                delta.z = UnityEngine.Random.Range(negativeLength, length);
            }

            // With both flags off, delta is zero. The offset holds still while the shrinking
            // curShake clamps it down toward zero.
            this.shakeDelta += delta;

            float NegativeShakeScale = -this.curShake;
            float ShakeScale = this.curShake;
            // Example: shakeDelta.x 0.08 with curShake 0.05 is clamped to 0.05.
            this.shakeDelta.x = Mathf.Clamp(this.shakeDelta.x, NegativeShakeScale, ShakeScale);
            this.shakeDelta.y = Mathf.Clamp(this.shakeDelta.y, NegativeShakeScale, ShakeScale);
            this.shakeDelta.z = Mathf.Clamp(this.shakeDelta.z, NegativeShakeScale, ShakeScale);

            return this.originalPos + this.shakeDelta;
        }

        #region Post Effect
        /// <summary>
        /// Adds the glow, crease and fast-bloom components if they are missing. It then sets their
        /// enabled flags and parameters from BinaryProperty keys. Disabled effects keep their
        /// components. Runs at Start and again on every BinaryPropertyUpdated event.
        /// </summary>
        private void InitPostEffect()
        {
            bool UseGlow = BinaryProperty.GetBool("PE.UseGlow");
            bool UseCrease = BinaryProperty.GetBool("PE.UseCrease");
            bool UseFastBloom = BinaryProperty.GetBool("PE.UseFastBloom");

            Glow11.Glow11 PE_Glow = base.gameObject.GetComponent<Glow11.Glow11>();
            if (null == PE_Glow)
            {
                PE_Glow = base.gameObject.AddComponent<Glow11.Glow11>();
            }

            CreaseCS PE_Crease = base.gameObject.GetComponent<CreaseCS>();
            if (null == PE_Crease)
            {
                PE_Crease = base.gameObject.AddComponent<CreaseCS>();
            }

            FastBloomCS PE_FastBloom = base.gameObject.GetComponent<FastBloomCS>();
            if (null == PE_FastBloom)
            {
                PE_FastBloom = base.gameObject.AddComponent<FastBloomCS>();
            }

            PE_Glow.enabled = UseGlow;
            PE_Crease.enabled = UseCrease;
            PE_Crease.intensity = BinaryProperty.GetFloat("PE.Crease.Intensity");
            PE_Crease.softness = BinaryProperty.GetInt("PE.Crease.Softness");
            PE_Crease.spread = BinaryProperty.GetFloat("PE.Crease.Spread");

            PE_FastBloom.enabled = UseFastBloom;
            PE_FastBloom.threshhold = BinaryProperty.GetFloat("PE.Bloom.Threshhold");
            PE_FastBloom.intensity = BinaryProperty.GetFloat("PE.Bloom.Intensity");
            PE_FastBloom.blurSize = BinaryProperty.GetFloat("PE.Bloom.BlurSize");
            PE_FastBloom.blurIterations = BinaryProperty.GetInt("PE.Bloom.BlurIteration");
        }

        /// <summary>
        /// Handles only the "glow" command and reads only the first argument. "on" and "off" set
        /// enabled, "reusedepth" toggles, and "rerenderresolution" and "blurmode" step to the next
        /// enum value via Utility.AdvanceEnum. Each reports the new state through
        /// ConsoleManager.OnSucceed. Unknown arguments report nothing.
        /// </summary>
        private void ProcessConsoleCommand(string cmd, string[] args)
        {
            if ("glow" != cmd)
            {
                return;
            }

            if (null == args ||
                0 == args.Length)
            {
                return;
            }

            // Does nothing when no Glow11 component is present. InitPostEffect normally adds one.
            Glow11.Glow11 PE = base.gameObject.GetComponent<Glow11.Glow11>();
            if (null == PE)
            {
                return;
            }

            string type = args[0];
            if ("off" == type)
            {
                PE.enabled = false;
                ConsoleManager.OnSucceed(cmd, type);
            }
            else if ("on" == type)
            {
                PE.enabled = true;
                ConsoleManager.OnSucceed(cmd, type);
            }
            else if ("reusedepth" == type)
            {
                PE.reuseDepth = !PE.reuseDepth;
                ConsoleManager.OnSucceed(cmd, PE.reuseDepth.ToString());
            }
            else if ("rerenderresolution" == type)
            {
                PE.rerenderResolution = Utility.AdvanceEnum<Glow11.Resolution>(PE.rerenderResolution);
                ConsoleManager.OnSucceed(cmd, PE.rerenderResolution.ToString());
            }
            else if ("blurmode" == type)
            {
                PE.blurMode = Utility.AdvanceEnum<Glow11.BlurMode>(PE.blurMode);
                ConsoleManager.OnSucceed(cmd, PE.blurMode.ToString());
            }
        }
        #endregion Post Effect

        # endregion Private Method
    }
}
