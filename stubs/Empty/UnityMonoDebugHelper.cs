// Stand-in for the UnityMonoDebugHelper add-on: imported by a file that uses nothing from it.
// A namespace without types is not written into the assembly, so one internal type keeps the import valid.
namespace UnityMonoDebugHelper { internal static class Namespace { } }
