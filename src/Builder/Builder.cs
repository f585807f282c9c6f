// PartsEnhancementSlot.cs, PartsItemList.cs and PartsSynthesisEffect.cs import this namespace but use
// no type from it; it holds no types.
namespace RALNEZO.Builder { }
