/*
 * Fills and shows a panel for one named citizen from CharacterManager's table: the name, a frame
 * sprite chosen by rarity, a body sprite and four stat rows. Every part is found by child path
 * under this transform, so the object needs those children. Each stat's maximum is read as a
 * string constant from GlobalManager.
 */
using UnityEngine;

/// <summary>
/// Preview of a named citizen of the collection rewards: name, frame by rarity, and its four stats
/// against their maximum.
/// </summary>
public class CharacterExplainPanel : MonoBehaviour
{
    public void Show(int characterId)
    {
        CharacterManager.CitizenNamedData data = CharacterManager.GetInst().GetCitizenNamedData(characterId);
        if (data == null)
        {
            // An unknown id returns before activation, leaving the panel's state and texts as they
            // were.
            return;
        }
        gameObject.SetActive(true);
        transform.Find("Name").GetComponent<UILabel>().text = data.m_strName;
        // Rare type 2 picks the rare frame and 3 the unique one; any other value, 0 or 1 included,
        // keeps this default.
        string frame = "lobby_content_profilebox";
        if (data.m_iRareType == 2)
        {
            frame = "lobby_content_profilebox_rare";
        }
        else if (data.m_iRareType == 3)
        {
            frame = "lobby_content_profilebox_uniq";
        }
        transform.Find("CitizenImg").GetComponent<UISprite>().spriteName = frame;
        // The body always uses the LOBBY grade, whatever the citizen's own grade.
        transform.Find("CitizenImg/Body").GetComponent<UISprite>().spriteName = PublicFunction.GetCharacterSkinName(data.m_iSkinColorId, data.m_iSexType, (int)GlobalDefine.eCITIZEN_GRADE_TYPE.LOBBY);
        SetStat("Con", data.m_iCon, "ABILITY_CON_MAX");
        SetStat("Dex", data.m_iDex, "ABILITY_DEX_MAX");
        SetStat("Str", data.m_iStr, "ABILITY_STR_MAX");
        SetStat("Luck", data.m_iLuck, "ABILITY_LUCK_MAX");
    }

    void SetStat(string name, int value, string maxKey)
    {
        string max = GlobalManager.GetInst().GetConstValue(maxKey);
        transform.Find("AbilityGrid/" + name + "/Stat").GetComponent<UILabel>().text = value + " / " + max;
        // The int is divided by a float, so no integer division: 30 with a maximum of "60" shows
        // "30 / 60" and fill 0.5. float.Parse throws if the constant is not a number.
        transform.Find("AbilityGrid/" + name + "/Slider").GetComponent<UISprite>().fillAmount = value / float.Parse(max);
    }

    public void Hide()
    {
        // Hiding only deactivates the object; the labels keep their last values.
        gameObject.SetActive(false);
    }
}
