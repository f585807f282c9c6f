/*
 * Static shortcut to the ability container of MyAccount.Inst: each call fetches the container on
 * first use and forwards to it.
 */
using UnityEngine;

namespace RALNEZO
{
    public static class PlayerAbilityWrapper
    {
        /// <summary>
        /// Cached by the first successful Init; no shown code replaces it, even if the account
        /// instance changes later.
        /// </summary>
        private static RALNEZO.Ability.Container ability;

        private static void Init()
        {
            RALNEZO.Content.Instance.MyAccount account = RALNEZO.Content.Instance.MyAccount.Inst;

            // With no account the field stays null, and the caller's next line throws
            // NullReferenceException.
            if (null != account)
            {
                ability = account.ability;
            }
        }

        public static RALNEZO.Ability.Status GetStat()
        {
            if (null == ability)
            {
                Init();
            }

            return ability.GetStat();
        }

        public static void SetVehicle(RALNEZO.Content.Instance.Vehicle vehicleInst)
        {
            if (null == ability)
            {
                Init();
            }

            ability.SetVehicle(vehicleInst);
        }

        public static void SetCharacter(RALNEZO.Content.Instance.Character characterInst)
        {
            if (null == ability)
            {
                Init();
            }

            ability.SetCharacter(characterInst);
        }

        public static void Add(RALNEZO.Content.Instance.Item itemInst, GameObject owner)
        {
            if (null == ability)
            {
                Init();
            }

            ability.Add(itemInst, owner);
        }

        public static void Add(RALNEZO.Content.Flyweight.Item itemFly, GameObject owner)
        {
            if (null == ability)
            {
                Init();
            }

            ability.Add(itemFly, owner);
        }

        /// <summary>
        /// Abilities such as TurboOnImpact use this to check whether a Shield or SkidRush ability
        /// is present.
        /// </summary>
        public static bool IsExist(RALNEZO.Ability.Type type)
        {
            if (null == ability)
            {
                Init();
            }

            return ability.IsExist(type);
        }
    }
}
