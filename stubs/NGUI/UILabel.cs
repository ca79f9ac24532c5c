// Stands in for NGUI's UILabel: a text widget. Its size follows the text as a label that resizes freely
// would: width = characters of the longest line * 20, height = lines * 20 (NGUI colour and
// style codes such as [ff0000], [-], [b] take no room).
using System.Text.RegularExpressions;

public class UILabel : UIWidget
{
    private const int FONT_SIZE = 20;
    private static readonly Regex s_pSymbol = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

    private string m_strText = string.Empty;

    public string text
    {
        get { return m_strText; }
        set { m_strText = value ?? string.Empty; }
    }

    public override int width
    {
        get
        {
            int longest = 0;
            string[] lines = PrintedText().Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length > longest)
                {
                    longest = lines[i].Length;
                }
            }
            return longest * FONT_SIZE;
        }
    }

    public override int height
    {
        get { return PrintedText().Split('\n').Length * FONT_SIZE; }
    }

    private string PrintedText()
    {
        return s_pSymbol.Replace(m_strText, string.Empty).Replace("\r", string.Empty);
    }
}
