// A plain stand-in for DOTween: nothing of it is called, this type only lets `using DG.Tweening;`
// compile.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
