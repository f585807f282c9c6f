// RateUs.cs imports this namespace but uses no type from it; it holds no types.
namespace GameResource { }
