// Stand-in for DOTween: the game imports DG.Tweening but calls nothing in it.
namespace DG.Tweening
{
    public static class DOTween { }
}
