/*
 * String constants for eight characters, one name key and one profile key each, whose values
 * repeat their own identifiers; the class derives from MonoBehaviour but holds only these
 * constants.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public class CharacterConsts : MonoBehaviour
	{
	    /// <summary>
	    /// Name keys; the profile keys below list the characters in the same order.
	    /// </summary>
	    public const String Miki_name = "Miki_name";
	    public const String Jina_name = "Jina_name";
	    public const String Martin_name = "Martin_name";
	    public const String Dana_name = "Dana_name";
	    public const String Brian_name = "Brian_name";
	    public const String Natasha_name = "Natasha_name";
	    public const String Zio_name = "Zio_name";
	    public const String Dorosi_name = "Dorosi_name"; 

	    public const String Miki_profile = "Miki_profile";
	    public const String Jina_profile = "Jina_profile";
	    public const String Martin_profile = "Martin_profile";
	    public const String Dana_profile = "Dana_profile";
	    public const String Brian_profile = "Brian_profile";
	    public const String Natasha_profile = "Natasha_profile";
	    public const String Zio_profile = "Zio_profile";
	    public const String Dorosi_profile = "Dorosi_profile"; 
	}
}
