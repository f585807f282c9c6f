// The friend screens name the game's events, IEvent and EventManager by DCEvent, the name their
// namespace RALNEZO goes by in those files (DCEvent.FriendEvent, DCEvent.EventManager.IHandler).
global using DCEvent = RALNEZO;
