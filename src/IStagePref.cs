/*
 * Concrete IPreference base for stage preferences; it adds only a public constructor.
 */
using UnityEngine;

namespace RALNEZO
{
	public class IStagePref : IPreference
	{
		public IStagePref ()
		{
		}
		
	}
}
