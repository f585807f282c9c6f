// The stage screens (UINation, UIEquipment) name the game's IEvent by GameMessage, the name its
// namespace RALNEZO goes by in those files (GameMessage.IEvent).
global using GameMessage = RALNEZO;
