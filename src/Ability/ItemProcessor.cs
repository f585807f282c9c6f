/*
 * Item abilities with short-lived effects, each opened with an owning object and capped at one per
 * type. BoosterCharge expires at once by setting destroyAt to 0. Magnetic and SkidRush spawn an
 * effect that Close or Abort stops. Shield absorbs qualifying collisions until its charges run
 * out. Close leaves fx null, so a second Close does nothing, for example when Abort has already
 * run before Container.Update sweeps the ability.
 */
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.CSV;
using EventManager;

namespace RALNEZO.Ability
{
    public class BoosterCharge : IAbility
    {
        /// <summary>
        /// Charge amount in percent, which BoosterFull sets to 100; nothing in this class reads it.
        /// </summary>
        public int chargePercent;

        public override Type type { get { return Type.BoosterCharge; } }

        public override int maximumCount { get { return 1; } }

        public override void Open(UnityEngine.GameObject owner)
        {
            // destroyAt 0 is already in the past, so once this ability is appended, the next
            // Container.Update closes and removes it, after OnExecuted has fired.
            this.destroyAt = 0;

            this.OnExecuted();
        }
    }

    public class Magnetic : IAbility
    {
        private FX fx;

        public override Type type { get { return Type.Magnetic; } }

        public override int maximumCount { get { return 1; } }



        /// <summary>
        /// owner must be non-null whenever the effect is created, because its position is read; the
        /// effect is then parented to the owner.
        /// </summary>
        public override void Open(UnityEngine.GameObject owner)
        {
            this.fx = FXFactory.CREATE(Define.FxType.Magnet, true, true);

            if (null != this.fx)
            {
                this.fx.transform.position = owner.transform.position;
                this.fx.gameObject.SetParent(owner);
            }

            this.OnExecuted();
        }

        public override void Abort()
        {
            this.Close();
        }

        public override void Close()
        {
            if (null != this.fx)
            {
                this.fx.Stop();
                this.fx = null;
            }
        }
    }

    public class Shield : IAbility
    {
        private UnityEngine.GameObject owner;
        private FX fx;

        public override Type type { get { return Type.Shield; } }

        public override int maximumCount { get { return 1; } }

        /// <summary>
        /// The owner is kept so that PlaySecondEffect can place the break effect later. Unlike the
        /// other abilities, Open does not call OnExecuted; that call happens on each absorbed hit.
        /// </summary>
        public override void Open(UnityEngine.GameObject _owner)
        {
            this.owner = _owner;

            this.fx = FXFactory.CREATE(Define.FxType.ShieldStart, true, true);

            if (null != this.fx)
            {
                this.fx.transform.position = this.owner.transform.position;
                this.fx.gameObject.SetParent(owner);
            }
        }

        public override void Abort()
        {
            // Setting destroyAt to 0 makes Container.Update remove the shield on its next pass.
            // Close here already stops the effect and plays the break effect, and because fx is
            // then null, the later Close does not play it twice.
            this.destroyAt = 0f;
            this.Close();
        }

        public override void Close()
        {
            if (null != this.fx)
            {
                this.fx.Stop();
                this.PlaySecondEffect();
                this.fx = null;
            }
        }

        public override bool ProcessEvent(IEvent iEvent)
        {
            if (this.usableCount < 1)
            {
                return false;
            }

            // Only a non-drift hit that is entering a collision with traffic, a guard rail or a
            // rival uses a charge. Example: with usableCount 2 the shield absorbs two such hits,
            // and the second hit aborts the shield.
            if (iEvent is PlayerCollision)
            {
                PlayerCollision col = iEvent as PlayerCollision;

                if (!col.drift)
                {
                    if (col.colState != Define.ColState.Enter)
                    {
                        return false;
                    }

                    int layer = col.col.gameObject.layer;

                    if ((layer != MonoSingletonUndying<Layers>.Inst.trafficLayer)
                        && (layer != MonoSingletonUndying<Layers>.Inst.guardRailLayer)
                        && (layer != MonoSingletonUndying<Layers>.Inst.rivalLayer))
                    {
                        return false;
                    }

                    this.OnExecuted();

                    this.usableCount -= 1;

                    if (this.usableCount < 1)
                    {
                        this.Abort();
                    }
                }
            }

            // Always returns false, so the collision still reaches every later ability in
            // Container.OnEvent.
            return false;
        }

        private void PlaySecondEffect()
        {
            FX sfx = FXFactory.CREATE(Define.FxType.ShieldDestroy, true, true);

            if (null != sfx)
            {
                sfx.transform.position = this.owner.transform.position;
                sfx.gameObject.SetParent(owner);
            }
        }
    }

    public class SkidRush : IAbility
    {
        private FX fx;

        public override Type type { get { return Type.SkidRush; } }

        public override int maximumCount { get { return 1; } }

        /// <summary>
        /// The effect is parented to a locator that LookAtPast.CREATE builds under the
        /// PlayerGeometryFXHolder transform, with zero local position and rotation, so the locator
        /// alone decides where it appears.
        /// </summary>
        public override void Open(UnityEngine.GameObject owner)
        {
            this.fx = FXFactory.CREATE(Define.FxType.SkidRush, true, true);
            if (null != this.fx)
            {
                var playerGeometryFXHolder = PlayerGeometryFXHolder.Inst;
                UnityEngine.Transform parent = playerGeometryFXHolder.transform;

                // Create FX hierarchy.
                //   - Locator
                //     - FX
                this.fx.transform.SetParent(LookAtPast.CREATE(UnityEngine.Vector3.zero, parent).transform);
                this.fx.transform.localPosition = UnityEngine.Vector3.zero;
                this.fx.transform.localRotation = UnityEngine.Quaternion.identity;
            }

            this.OnExecuted();
        }

        public override void Abort()
        {
            this.Close();
        }

        public override void Close()
        {
            if (null != this.fx)
            {
                this.fx.Stop();
                this.fx = null;
            }
        }
    }
}
