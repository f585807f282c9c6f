/*
 * Makes a car dodge sideways around nearby cars, or move toward a chosen one. Each Update,
 * LookArround probes a sphere ahead along the track. It sorts the cars it finds by lane and by the
 * ReactionType that reaction assigns to their layer, and it may call SetDodge, which sets
 * shiftDist to half a lane width to one side. The rest of Update then eases the car toward that
 * offset along its right axis. IsBlocked predicts a collision from the two cars' worldDelta, and a
 * GameOver event destroys the component.
 */
using UnityEngine;
using System;

namespace RALNEZO {
    public class Reactor : MonoBehaviour, EventManager.IHandler {
        /// <summary>
        /// Ignore skips a car, Avoid lets it block its lane, and Attack makes it a lane to move
        /// into.
        /// </summary>
        public enum ReactionType : int {
            Ignore,
            Avoid,
            Attack
        }

        /// <summary>
        /// Holds one reaction per kind of car; GetReactionType picks a field by the other car's
        /// layer.
        /// </summary>
        public struct Reaction {
            public ReactionType player;
            public ReactionType huv;
            public ReactionType traffic;
            public ReactionType friend;
            public ReactionType rival;
        }

        /// <summary>
        /// Fields default to Ignore, the first member (0), so a Reactor that is never given a
        /// reaction through Create ignores everything.
        /// </summary>
        public Reaction reaction = new Reaction();
        
        public float shiftSpeed = 5.0f;
        /// <summary>
        /// Remaining sideways distance still to travel; positive is along tx.right.
        /// </summary>
        public float shiftDist = 0.0f;

        /// <summary>
        /// Frame counter used only to alternate the colour of the debug trail.
        /// </summary>
        private int i = 0;
        /// <summary>
        /// The probe sphere's centre sits this far ahead along the cell; lookRadius (25) is larger
        /// than this, so the sphere also covers this car and about 15 units behind it.
        /// </summary>
        private float lookDistance = 10.0f;
        private float lookRadius = 25.0f;
        /// <summary>
        /// Seconds of relative motion projected by IsBlocked; colRadius is the radius of its sphere
        /// sweep.
        /// </summary>
        private float reactionTime = 0.5f;
        private float colRadius = 2.0f;
        
        private Transform tx;
        private CarStock mStock;
        private Vector2 sight;
        private Vector3 prevPos = Vector3.zero;

        public static Reactor Get(GameObject go) {
            var com = go.GetComponent<Reactor>();

            if (null == com) {
                com = go.AddComponent<Reactor>();
            }

            return com;

        }

        public static Reactor Create(GameObject go, Reaction reaction) {
            var com = go.GetComponent<Reactor>();

            if (null == com) {
                com = go.AddComponent<Reactor>();
            }

            com.enabled = true;
            com.reaction = reaction;

            return com;
        }

        public static void Disable(GameObject go) {
            var com = go.GetComponent<Reactor>();

            if (null != com) {
                com.enabled = false;
            }

        }

        #region MONO
        void Awake() {
            tx = transform;
            mStock = gameObject.GetComponent<CarStock>();
            GameOver.Register(this);
        }

        void OnDestroy() {
            GameOver.Unregister(this);
        }

        void Update() {
            if (Time.deltaTime == 0.0f) {
                return;
            }

            // On the first frame prevPos is seeded with the current position, so the first trail
            // segment has zero length.
            if (i == 0) {
                prevPos = this.transform.position;
            }

            ++i;

            // Editor 
            Dev.Draw.Line(this.transform.position, prevPos, (i % 2 == 0) ? Color.white : Color.blue, 10.0f);
            prevPos = this.transform.position;
            // Editor 

            // Look around for react
            LookArround();

            // 좌우 비켜가기 움직임이 끝나지 않았으므로 shiftSpeed * Time.deltaTime 만큼 움직였다가, 목표지점에 도달하면 shiftDist 의 값을 0 으로 수렴시킨다
            if (Mathf.Abs(shiftDist) < 0.1f)
            {
                // Once under 0.1 the offset snaps to 0 and no sideways move is made this frame.
                shiftDist = 0.0f;
                return;
            }

            // 원하는 만큼 움직이면 shiftDist 가 0이 됨으로 이동양이 조절 됨! 절대라능 주의!!! 수렴하지 않음으로 shiftSpeed * Time.deltaTime != stepMove 값이 일치하지 않음
            float stepMove = shiftDist * Time.deltaTime * shiftSpeed;
            Vector3 right = tx.right * stepMove;
            shiftDist -= stepMove;
            tx.position += right;
        }
        #endregion MONO


        #region EventManager.IHandler
        public void OnEvent(IEvent iEvent) {
            if(iEvent is GameOver) {
                Destroy(this);
            }
        }
        #endregion EventManager.IHandler

        /// <summary>
        /// 주변조사 , Only non evasion behaviour
        /// </summary>
        void LookArround()
        {
            var layers = MonoSingletonUndying<Layers>.Inst;
            // The scan looks for all five car kinds at once; the reaction for each kind is chosen
            // later.
            int overlapMask = layers.playerMask | layers.trafficMask | layers.HUVMask | layers.friendMask | layers.rivalMask;

            // The probe centre follows the cell's course, not the car's facing direction.
            var probPos = mStock.cell.ParallelMove(tx.position, lookDistance);
            Collider[] detectedTargets = Physics.OverlapSphere(probPos, lookRadius, overlapMask);
            Dev.Draw.Circle(probPos, lookRadius, Color.white, 0.0f);

            if (0 == detectedTargets.Length)
            {
                // 감지된것이 없으면 순진하게 가보자
                return;
            }

            int laneNum = mStock.laneNum;
            // Lane numbers rise to the right, as shiftDist does: toLeft (one higher) is the lane on
            // the right and toRight the lane on the left, and the dodges below go by that.
            int toRight = laneNum - 1;
            int toLeft = laneNum + 1;
            bool currentBlocked = false;
            bool leftBlocked = false;
            bool rightBlocked = false;

            // Lane 0 has no lower lane, so that side counts as blocked.
            if (toRight < 0)
            {
                // 이런 예외처리가 Manager 쪽에서는 필요가 없네...???
                rightBlocked = true;
            }

            // Lanes run 0 to laneCount * 2 - 1; e.g. with laneCount 3, a car in lane 5 has toLeft
            // 6, which counts as blocked.
            if (MonoSingletonUndying<Pref>.Inst.track.buildtime.laneCount * 2 <= toLeft)
            {
                // 이런 예외처리가 Manager 쪽에서 필요가 없네...???
                leftBlocked = true;
            }


            CarStock attackTarget = null;
            foreach (var target in detectedTargets)
            {
                GameObject other = target.gameObject;

                // 탐지된 대상에서 CarStock 을 추출해 본다
                var accessor = other.GetComponent<AccessToRoot>();
                // Colliders without AccessToRoot are not treated as cars; root leads from a
                // collider to the car carrying the CarStock.
                if (null == accessor)
                {
                    continue;
                }

                var otherCarStock = accessor.root.GetComponent<CarStock>();
                if(null == otherCarStock)
                {
                    continue;
                }

                // 탐지된 대상이 나 자신이면 패스...
                if (mStock.GetInstanceID() == otherCarStock.GetInstanceID())
                {
                    continue;
                }

                // 레이어를 조사하여 대처방식를 선택 (피하기 or 공격하기 or 무시하기)
                var reactionOfThisTarget = GetReactionType(otherCarStock.gameObject.layer);
                if (ReactionType.Ignore == reactionOfThisTarget)
                {
                    continue;
                }

                // With several Attack targets, the last one found wins; attack targets do not
                // block lanes.
                if(ReactionType.Attack == reactionOfThisTarget) {
                    attackTarget = otherCarStock;
                    continue;
                }

                int otherLaneNum = otherCarStock.laneNum;
                if (otherLaneNum == laneNum)
                {
                    Dev.Draw.Line(this.tx.position, other.transform.position, Color.blue, 0.0f);
                    // The OR keeps a lane blocked once any car in it is found blocking.
                    currentBlocked = this.IsBlocked(otherCarStock) || currentBlocked;
                    continue;
                }

                if (otherLaneNum == toLeft)
                {
                    Dev.Draw.Line(this.tx.position, other.transform.position, Color.blue, 0.0f);
                    leftBlocked = this.IsBlocked(otherCarStock) || leftBlocked;
                    continue;
                }

                if (otherLaneNum == toRight)
                {
                    Dev.Draw.Line(this.tx.position, other.transform.position, Color.blue, 0.0f);
                    rightBlocked = this.IsBlocked(otherCarStock) || rightBlocked;
                    // Cars two or more lanes away fall through and have no effect.
                    continue;
                }
            }

            // return check.
            if (null != attackTarget) {
                // A free lane holding the attack target is preferred; when none of the three
                // checks applies, the code falls through to plain avoidance.
                int laneOfAttacktarget = attackTarget.laneNum;

                // 현재 차선에 있다면, 패스
                if (laneOfAttacktarget == laneNum && (false == currentBlocked)) {
                    return;
                }

                // 오른쪽 차선이라면, 우측을 피하는 것이 막혀있지 않은가?
                if (laneOfAttacktarget == toLeft && (false == leftBlocked)) {
                    // A target in the higher lane is reached by a positive shift, to the right.
                    SetDodge(true);
                    return;
                }

                // 왼쪽 차선이라면, 좌측을 피하는 것이 막혀 있지 않은가?
                if (laneOfAttacktarget == toRight && (false == rightBlocked)) {
                    SetDodge(false);
                    return;
                }
            }

            // 현재차선인지 검사해 보자
            if (currentBlocked == false) {
                // 없음 ㅠㅠ...
                return;
            }

            // 양쪽 차선이 막혀 있다면,
            if (leftBlocked == true && rightBlocked == true) {
                // 뒤와 박아봐...
                return;
            }

            // 우측이 막혀 있으면 무조건 좌측으로.
            if (true == leftBlocked) {
                // The higher lane is blocked, so the dodge goes negative, toward the lower lane.
                SetDodge(false);
                return;
            }

            // 좌측이 막혀 있으면 무조건 우측으로.
            if (true == rightBlocked) {
                SetDodge(true);
                return;
            }

            
            // 0 이라면??? 무작위 행동을 하라...
            if (0.01f < Mathf.Abs(shiftDist)) {
                // A dodge already under way keeps its direction instead of being rerolled each
                // frame.
                bool toRightSide = 0.0f < shiftDist;
                SetDodge(toRightSide);
                return;
            }

            // The integer Range excludes its upper bound, so it returns 0 or 1 with equal chance.
            int rnd = UnityEngine.Random.Range(0, 2);
            bool toRightRnd = rnd == 0 ? true : false;
            SetDodge(toRightRnd);
        }

        /// <summary>
        /// Compares the root car's layer; a layer matching none of the five returns Ignore.
        /// </summary>
        private ReactionType GetReactionType(int otherLayer) {
            if(otherLayer == MonoSingletonUndying<Layers>.Inst.HUVLayer) { return reaction.huv; }
            if(otherLayer == MonoSingletonUndying<Layers>.Inst.trafficLayer) { return reaction.traffic; }
            if(otherLayer == MonoSingletonUndying<Layers>.Inst.playerLayer) { return reaction.player; }
            if(otherLayer == MonoSingletonUndying<Layers>.Inst.friendLayer) { return reaction.friend; }
            if(otherLayer == MonoSingletonUndying<Layers>.Inst.rivalLayer) { return reaction.rival; }

            return ReactionType.Ignore;
        }

        private void SetDodge(bool toRightSide) {
            // Example: laneWidth 4 gives a 2-unit shift, so a dodge moves half a lane.
            float dodgeLength = MonoSingletonUndying<Pref>.Inst.track.buildtime.laneWidth * 0.5f;
            if (toRightSide) {
                shiftDist = dodgeLength;
            } else {
                shiftDist = -dodgeLength;
            }
        }

        // other car 와의 충돌 판정
        private bool IsBlocked(CarStock otherCar) {            
            // Velocities are estimated by dividing each car's last worldDelta by this frame's
            // deltaTime.
            Vector3 velocityMine = mStock.worldDelta / Time.deltaTime; // NOTE : 이동 차량의 경우 정지한것 처럼 간주하고 속도 측정
            Vector3 velocityOther = otherCar.worldDelta / Time.deltaTime; // 이동 차량이니까,,,
            Vector3 relVelocity = velocityOther - velocityMine;

            // Example: this car at 30 units/s forward and the other at 20 gives a relative
            // velocity of -10; times 0.5 s this is a 5-unit sweep back from the other car toward
            // this one.
            Vector3 relativeVelocity = relVelocity * reactionTime; // 눈 앞에 올 F*cking 시간 정도가 곱해져 있음
            // The sweep only hits colliders on this car's own layer; the loop below keeps only
            // hits on this car itself.
            int mask = 1 << this.gameObject.layer;

            Dev.Draw.Circle(otherCar.transform.position, colRadius, Color.yellow, 0.0f);
            Dev.Draw.Circle(otherCar.transform.position + relativeVelocity, colRadius, Color.blue, 0.0f);
            Dev.Draw.Line(otherCar.transform.position, otherCar.transform.position + relativeVelocity, Color.yellow, 0.0f);

            RaycastHit[] action = Physics.SphereCastAll(
                otherCar.transform.position,
                colRadius,
                relativeVelocity.normalized,
                relativeVelocity.magnitude,
                mask);

            if (null == action || action.Length == 0) {
                return false;
            }

            for (int i = 0; i < action.Length; ++i) {
                RaycastHit hit = action[i];
                var accToRoot = hit.collider.gameObject.GetComponent<AccessToRoot>();
                if (null == accToRoot) {
                    continue;
                }

                // Hits on other cars sharing the layer are skipped; only a hit on this car counts
                // as blocked.
                if(accToRoot.root.gameObject.GetInstanceID() != this.gameObject.GetInstanceID()) {
                    continue;
                }

                Dev.Draw.Line(this.tx.position, otherCar.transform.position, Color.red, 0.0f);
                return true;
            }

            return false;
        }
    }
}
