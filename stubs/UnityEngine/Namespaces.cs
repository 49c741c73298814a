// Stand-in for namespaces that src/ names in a `using` but takes no type from (engine: Networking, Windows, Unity.Collections; plug-ins: MasterAudio, ShareSDK).
// A namespace exists in an assembly only through a type, hence one internal placeholder each.
namespace UnityEngine.Networking { internal static class NamespacePlaceholder { } }

namespace UnityEngine.Windows { internal static class NamespacePlaceholder { } }

namespace Unity.Collections { internal static class NamespacePlaceholder { } }

namespace DarkTonic.MasterAudio { internal static class NamespacePlaceholder { } }

namespace Cn.Sharesdk.Unity3d.Wechatapp { internal static class NamespacePlaceholder { } }
