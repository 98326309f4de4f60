// Stand-in for InjectFix (IFix), the hot-fix loader: there are no patches to load, so Inject() loads nothing; IFix.Core is named in a `using` line only.
namespace IFix
{
    public class InjectFix
    {
        public void Inject()
        {
        }
    }
}

namespace IFix.Core
{
    public static class PatchManager
    {
    }
}
