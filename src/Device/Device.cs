// AddPlayerNode.cs, AddPlayerPanel.cs and CrewWidget.cs import this namespace but use no type from it;
// it holds no types.
namespace Device { }
