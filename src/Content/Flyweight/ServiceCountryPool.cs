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

        public List<ServiceCountry> GetCountryList()
        {
            return GetValueList();
        }
    }
}
