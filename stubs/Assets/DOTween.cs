// Stand-in for DOTween's namespace DG.Tweening: a plain stand-in, empty, since the scripts import it but use none of its types.
namespace DG.Tweening
{
    // Keeps the namespace in existence for `using DG.Tweening;`.
    internal static class Namespace
    {
    }
}
