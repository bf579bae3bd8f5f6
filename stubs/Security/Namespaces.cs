// Stand-ins for namespaces the game names only in `using` lines (Maldives.Networks, Smart.Service, SimpleJSON,
// of): nothing in them is called; each type below only makes its namespace exist.
namespace Maldives.Networks
{
	public static class NetworksNamespace { }
}

namespace Smart.Service
{
	public static class ServiceNamespace { }
}

namespace SimpleJSON
{
	public static class SimpleJSONNamespace { }
}

namespace of
{
	public static class OfNamespace { }
}
