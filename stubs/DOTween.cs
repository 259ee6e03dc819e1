// Stand-in for DOTween (DG.Tweening): nothing in the game tweens, so Init has nothing to set up.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static void Init() { }
    }
}
