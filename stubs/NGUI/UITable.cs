// Stands in for NGUI's UITable: lays its active children out as the grid stand-in does.
public class UITable : UIGrid
{
}
