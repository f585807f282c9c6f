// PopupCoupon.cs imports this namespace but uses no type from it; it holds no types.
namespace RALNEZO.Content.Flyweight.Venders { }
