// Stand-in for the UnityMonoDebugHelper add-on: imported by a file that uses nothing from it.
namespace UnityMonoDebugHelper { }
