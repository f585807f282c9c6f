// Stand-in for the WWUtils.Audio sound helpers. The game's files (BuyFirstCar.cs, BuyFirstCharacter.cs) only
// name the namespace in a using directive and call nothing from it, so it holds nothing callable.
namespace WWUtils.Audio
{
	static class NamespaceHolder { }
}
