// Stand-in for StrangeIoC namespaces that src files only name in a using (nothing of them is used): a small
// replacement written from the project's callers, not the library. Each needs a type so that the namespace exists.
namespace strange.framework.impl
{
	internal static class NamespaceMarker { }
}

namespace strange.extensions.pool.api
{
	internal static class NamespaceMarker { }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	internal static class NamespaceMarker { }
}
