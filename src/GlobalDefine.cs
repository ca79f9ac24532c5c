/// <summary>
/// Numbers shared by the tables, the server answers and the code. The values follow the files that
/// compare them with raw numbers (item type 1 weapon, 2 suit, 3 mask; sex type 2 woman; rare type
/// 2 rare, 3 unique; channel type 1 the publisher SDK).
/// </summary>
public class GlobalDefine
{
    // Character grade: 1 mutation, 2 citizen (the lobby look).
    public enum eCITIZEN_GRADE_TYPE
    {
        MUTATION = 1,
        LOBBY = 2,
    }

    public enum eCITIZEN_SEX_TYPE
    {
        MAN = 1,
        WOMAN = 2,
    }

    // ItemData.m_iType of the wearable items.
    public enum eITEM_TYPE
    {
        SUIT = 2,
        MASK = 3,
    }

    public enum GenderType
    {
        Male = 1,
        Female = 2,
    }

    // Hair id 0: no hair.
    public enum ITEM_HAIR
    {
        None = 0,
    }

    public enum ItemType
    {
        Suit = 2,
        Mask = 3,
    }

    // The channel type of the login; the names are the LoginType preference values.
    public enum LoginType
    {
        GUEST = 0,
        DORSALIO = 1,
        GAMECENTER = 2,
    }

    public enum RareType
    {
        Elite = 2,
        Legend = 3,
    }
}
