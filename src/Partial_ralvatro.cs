/*
 * Empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using CoherentNoise.Generation.Fractal;

namespace RALNEZO
{
    public class Partial_ralvatro : MonoBehaviour
    {
    }
}
