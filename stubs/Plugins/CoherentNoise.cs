// Stand-in for the CoherentNoise noise generator. The game's only file that names it (Partial_ralvatro.cs)
// imports CoherentNoise.Generation.Fractal and calls nothing from it, so nothing here computes noise.
namespace CoherentNoise.Generation.Fractal
{
	static class NamespaceHolder { }
}
