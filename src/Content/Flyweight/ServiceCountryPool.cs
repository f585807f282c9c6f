using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    public class ServiceCountryPool : FlyweightPool<ServiceCountryPool, ServiceCountry>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.countryCode);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The country of a code. The empty code, which the licence asks for when it has no driver
        /// or no country to show (AbilityCharacter.NullProcess), is no country: no name, no flag.
        /// </summary>
        public new ServiceCountry Get(string code)
        {
            return string.IsNullOrEmpty(code) ? new ServiceCountry() : base.Get(code);
        }

        public List<ServiceCountry> GetCountryList()
        {
            return GetValueList();
        }
    }
}
