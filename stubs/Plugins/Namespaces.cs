// Stand-ins for assets the game names only in using lines (HOTween, MiniJSON), the SharpSerializer that
// EasySerializer constructs, and the Tapjoy SDK's view type: the namespaces and what is called, nothing more.
namespace Holoville.HOTween
{
    internal static class Placeholder { }
}

namespace Holoville.HOTween.Core
{
    internal static class Placeholder { }
}

namespace MiniJSON
{
    internal static class Placeholder { }
}

namespace Polenter.Serialization
{
    public class SharpSerializer
    {
    }
}

public enum TapjoyViewType
{
}
