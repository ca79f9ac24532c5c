// Stands in for DOTween's getter/setter delegates (DG.Tweening), through which DOTween.To reads and writes a value.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
