/*
 * Holds a player's abilities and routes game events to them. SetVehicle and SetCharacter rebuild
 * the vehicle and character abilities wholesale. Item abilities are queued per type in
 * dynamicAbilities, and each type is capped by its maximumCount. The component registers with the
 * event types in Awake and unregisters in OnDestroy. Each event goes first to the dynamic
 * abilities, then the vehicle ones, then the character ones, and stops at the first ability that
 * returns true. Update closes and removes dynamic abilities whose destroyAt has passed and raises
 * PlayerAbilityChanged for each removal, just as Append does for each addition.
 */
using System.Collections.Generic;
using RALNEZO.Content.Instance;
using EventManager;
using RALNEZO.Content.Flyweight;
using Item = RALNEZO.Content.Instance.Item;

namespace RALNEZO.Ability
{
    public class Container : UnityEngine.MonoBehaviour, IHandler
    {
        private List<IAbility> vehicleAbilities = new List<IAbility>();
        private List<IAbility> characterAbilities = new List<IAbility>();
        /// <summary>
        /// There is one list per ability type, indexed by (int)Type. Because the length is fixed at
        /// 17, every Type value used with Append or IsExist must be below 17, or the index throws.
        /// </summary>
        private System.Collections.Generic.LinkedList<IAbility>[] dynamicAbilities = new System.Collections.Generic.LinkedList<IAbility>[17];

        private void Awake()
        {
            // Every slot gets an empty list before any event can arrive, because OnEvent, GetStat
            // and IsExist use each slot without a null check.
            for (int typeI = 0; typeI < this.dynamicAbilities.Length; ++typeI)
            {
                this.dynamicAbilities[typeI] = new System.Collections.Generic.LinkedList<IAbility>();
            }

            // Vehicle
            PlayerCollision.Register(this);

            // Character
            EngineStart.Register(this);

            RunOutFuel.Register(this);
			
			PlayerCollision.Register(this);
			BoostWarmUp.Register(this);
			BoostStart.Register(this);
			BoostEnd.Register(this);
			StartDrift.Register(this);
			EndDrift.Register(this);
        }

        private void OnDestroy()
        {
            // Vehicle
            PlayerCollision.Unregister(this);

            // Character
            EngineStart.Unregister(this);

            RunOutFuel.Unregister(this);
			
			PlayerCollision.Unregister(this);
			BoostWarmUp.Unregister(this);
			BoostStart.Unregister(this);
			BoostEnd.Unregister(this);
			StartDrift.Unregister(this);
			EndDrift.Unregister(this);
        }

        /// <summary>
        /// Within the dynamic lists, order is by type index and then by insertion, oldest first.
        /// The first ability that returns true consumes the event, and no later ability sees it.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            System.Collections.IEnumerator iter = null;
            IAbility ability;

            for (int i = 0; i < this.dynamicAbilities.Length; ++i)
            {
                iter = this.dynamicAbilities[i].GetEnumerator();
            
                while (iter.MoveNext())
                {
                    ability = iter.Current as IAbility;

                    if (true == ability.ProcessEvent(iEvent))
                    {
                        return;
                    }
                }
            }

            for (int i = 0; i < this.vehicleAbilities.Count; ++i)
            {
                if (this.vehicleAbilities[i].ProcessEvent(iEvent))
                {
                    return;
                }
            }

            for (int i = 0; i < this.characterAbilities.Count; ++i)
            {
                if (this.characterAbilities[i].ProcessEvent(iEvent))
                {
                    return;
                }
            }
        }

        void OnApplicationQuit()
        {
        }

        public void Immortal()
        {
            UnityEngine.GameObject.DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// This expiry sweep runs each frame, and an ability stays while Time.time is below its
        /// destroyAt. Example: an ability with destroyAt 10.5 is kept at Time.time 10.4 and closed
        /// at 10.5, while destroyAt 0 means removal on the next frame.
        /// </summary>
        private void Update()
        {
            float nowTime = UnityEngine.Time.time;

            for (int i = 0; i < this.dynamicAbilities.Length; ++i)
            {
                System.Collections.Generic.LinkedList<IAbility> list = this.dynamicAbilities[i];
                System.Collections.Generic.LinkedListNode<IAbility> node = list != null ? list.First : null;

                while (node != null)
                {
                    IAbility ability = node.Value;

                    // Not ready. now time is less than destroy time.
                    if (nowTime < ability.destroyAt)
                    {
                        node = node.Next;
                        continue;
                    }

                    ability.Close();
                    var evt = PlayerAbilityChanged.Instance();
                    evt.ability = ability;
                    evt.added = false;
                    evt.Execute();

                    // The next node is read before Remove, because a removed LinkedListNode is
                    // detached and its Next becomes null, which would end the walk early.
                    System.Collections.Generic.LinkedListNode<IAbility> prevNode = node;
                    node = node.Next;

                    // Remove.
                    list.Remove(prevNode);
                }
            }
        }

        /// <summary>
        /// Starts from a fresh Status and lets each ability, vehicle then character then dynamic,
        /// add its share through the ref parameter. Dynamic abilities that have expired but have
        /// not yet been swept still count.
        /// </summary>
        public Status GetStat()
        {
            Status stat = new Status();

            for (int i = 0; i < this.vehicleAbilities.Count; ++i)
            {
                this.vehicleAbilities[i].GetStat(ref stat);
            }

            for (int i = 0; i < this.characterAbilities.Count; ++i)
            {
                this.characterAbilities[i].GetStat(ref stat);
            }

            System.Collections.IEnumerator iter = null;
            IAbility ability;

            for (int i = 0; i < this.dynamicAbilities.Length; ++i)
            {
                iter = this.dynamicAbilities[i].GetEnumerator();
            
                while (iter.MoveNext())
                {
                    ability = iter.Current as IAbility;

                    ability.GetStat(ref stat);
                }
            }

            return stat;
        }
		

        /// <summary>
        /// Replaces rather than merges the vehicle abilities: the list is cleared before
        /// IAbility.Create fills it. The new abilities are opened with a null owner, so they must
        /// not rely on an owner object.
        /// </summary>
        public void SetVehicle(RALNEZO.Content.Instance.Vehicle vehicleInst)
        {
            this.vehicleAbilities.Clear();
            IAbility.Create(vehicleInst, ref this.vehicleAbilities);

            for (int abilityI = 0; abilityI < this.vehicleAbilities.Count; ++abilityI)
            {
                this.vehicleAbilities[abilityI].Open(null);
            }
        }

        /// <summary>
        /// Uses the same replacement scheme as SetVehicle, for the character's abilities.
        /// </summary>
        public void SetCharacter(RALNEZO.Content.Instance.Character characterInst)
        {
            this.characterAbilities.Clear();
            IAbility.Create(characterInst, ref this.characterAbilities);

            for (int abilityI = 0; abilityI < this.characterAbilities.Count; ++abilityI)
            {
                this.characterAbilities[abilityI].Open(null);
            }
        }

        /// <summary>
        /// Builds abilities from an item instance, opens each one with the given owner and appends
        /// it to its type's dynamic list. An item that yields no abilities changes nothing.
        /// </summary>
        public void Add(Item itemInst, UnityEngine.GameObject owner)
        {
            List<IAbility> abilities = new List<IAbility>();
            IAbility.Create(itemInst, ref abilities);

            if (abilities.Count == 0)
            {
                return;
            }
            
            for (int abilityI = 0; abilityI < abilities.Count; ++abilityI)
            {
                abilities[abilityI].Open(owner);

                this.Append(abilities[abilityI]);
            }
        }

        /// <summary>
        /// Overload for flyweight item data that follows the same flow as the instance overload.
        /// </summary>
        public void Add(RALNEZO.Content.Flyweight.Item itemFly, UnityEngine.GameObject owner)
        {
            List<IAbility> abilities = new List<IAbility>();
            IAbility.Create(itemFly, ref abilities);

            if (abilities.Count == 0)
            {
                return;
            }

            for (int abilityI = 0; abilityI < abilities.Count; ++abilityI)
            {
                abilities[abilityI].Open(owner);

                this.Append(abilities[abilityI]);
            }
        }
        /// <summary>
        /// A dynamic ability of the type counts even when its usableCount is 0, while vehicle and
        /// character abilities count only with at least one charge left.
        /// </summary>
        public bool IsExist(Type type)
        {
            System.Collections.Generic.LinkedList<IAbility> list = this.dynamicAbilities[(int)type];

            if (list.Count != 0)
            {
                return true;
            }

            for (int i = 0; i < this.vehicleAbilities.Count; ++i)
            {
                if(this.vehicleAbilities[i].type == type && this.vehicleAbilities[i].usableCount > 0)
                {
                    return true;
                }
            }
		
            for (int i = 0; i < this.characterAbilities.Count; ++i)
            {
                if(this.characterAbilities[i].type == type && this.characterAbilities[i].usableCount > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Enforces the per-type cap before adding. Example: Magnetic has maximumCount 1, so adding
        /// a second Magnetic aborts and removes the first, leaving only the new one.
        /// </summary>
        private void Append(IAbility ability)
        {
            var list = this.dynamicAbilities[(int)ability.type];

            int max = ability.maximumCount;

            // Only the oldest entry is evicted, and only when the list count equals the cap
            // exactly, so each append evicts at most one entry.
            if (max == list.Count)
            {
                var deleteTarget = list.First.Value;
                deleteTarget.Abort();

                list.RemoveFirst();
            }

            list.AddLast(ability);

            // Listeners receive the newly added ability with added set to true.
            var evt = PlayerAbilityChanged.Instance();
            evt.ability = ability;
            evt.added = true;
            evt.Execute();
        }
    }
}
