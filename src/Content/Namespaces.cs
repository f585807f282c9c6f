// Namespaces of the content layer that files import (the network receivers, RateUs, UIConsts,
// Pref, UIUsableItem, FW.PVPManager) but from which they use no type; they hold no types.
namespace RALNEZO.Content.Event { }
namespace RALNEZO.Content.Quest { }
namespace RALNEZO.Content.Generic { }
namespace RALNEZO.Content.Master { }
namespace RALNEZO.Content.Verification { }
namespace RALNEZO.Content.Info { }
