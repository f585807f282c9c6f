/*
 * Concrete IPreference base for car preferences; it adds only a public constructor.
 */
using UnityEngine;

namespace RALNEZO
{
	public class ICarPref : IPreference
	{
		public ICarPref ()
		{
		}
		
	}
}
