/*
 * Adds two extension methods to Unity's AudioSource, each taking a duration in seconds and a
 * target volume.
 */
using UnityEngine;
public static class AudioSourceEx
{
   public static void PlayWithFadeIn(this AudioSource This, float sec, float targetVol)
   {
   }

   public static void StopWithFadeOut(this AudioSource This, float sec, float targetVol)
   {
   }
}
