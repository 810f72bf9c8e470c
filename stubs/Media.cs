// Stand-in for XNA Framework 3.1: the game names Microsoft.Xna.Framework.Media only in using
// directives, so this stand-in makes the namespace exist and no more.
namespace Microsoft.Xna.Framework.Media
{
    internal static class MediaNamespace
    {
    }
}
