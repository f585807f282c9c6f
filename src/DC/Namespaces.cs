// The DC namespaces that files still name in their using directives (the game's first namespace,
// before its code moved to RALNEZO). They hold no types of their own any more: a file that names
// one finds its types under RALNEZO (Define, Utility, Dev, ...). DC.Android holds AndroidManager.
namespace DC.Define { }
namespace DC.SimpleRPC { }
namespace DC.Utility { }
namespace DC.Dev { }
namespace DC.Chrome { }
namespace DC.Game.Control { }
namespace DCDev { }
