// Stand-in for the Mad namespace of the Mad Level Manager add-on: imported by files that use nothing from it.
// A namespace without types is not written into the assembly, so one internal type keeps the import valid.
namespace Mad { internal static class Namespace { } }
