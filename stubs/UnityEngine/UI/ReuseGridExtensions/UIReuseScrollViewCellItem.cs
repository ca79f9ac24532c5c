// Stands in for the UIReuseGrid plug-in's cell item base.
namespace UnityEngine.UI.ReuseGridExtensions
{
    public class UIReuseScrollViewCellItem // PENDING W1
    {
        public int Index;
    }
}
