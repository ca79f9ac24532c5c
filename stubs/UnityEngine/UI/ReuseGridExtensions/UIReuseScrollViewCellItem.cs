// Stands in for the UIReuseGrid plug-in's UIReuseScrollViewCellItem (UnityEngine.UI.ReuseGridExtensions):
// the base of the items a UIReuseGrid shows; the grid keeps Index = the item's place in its DataList.
namespace UnityEngine.UI.ReuseGridExtensions
{
    public class UIReuseScrollViewCellItem
    {
        public int Index;
    }
}
