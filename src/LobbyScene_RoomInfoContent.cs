/*
 * Fills one row of a room-info list. Init picks a localized text key from the Type value and
 * writes "text : value" into the child named "Label". It sets this object's own sprite to the same
 * checkbox sprite in every case. Every case needs a UISprite on this object and a child "Label"
 * that has a UILabel.
 */
using UnityEngine;

public class LobbyScene_RoomInfoContent : MonoBehaviour
{
    public enum Type
    {
        Population =0,
        Slot=1,
        Happiness=2,
        Output=3,
        Hp=4
    }

    /// <summary>
    /// For example, Init(Type.Slot, 3) shows the localized "SLOT" text followed by " : 3". A value
    /// cast to Type that matches none of the five members hits no case. The sprite and label then
    /// keep whatever they showed before.
    /// </summary>
    public void Init(Type type, int value)
    {
        switch (type)
        {
            case Type.Population:
                transform.GetComponent<UISprite>().spriteName = "lobby_checkbox";                
                transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("PLUS_POPULATION") + " : " + value;
                break;
            case Type.Slot:
                transform.GetComponent<UISprite>().spriteName = "lobby_checkbox";                
                transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("SLOT") + " : " + value;     
                break;
            case Type.Happiness:
                transform.GetComponent<UISprite>().spriteName = "lobby_checkbox";                
                transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("PLUS_HAPPINESS") + " : " + value;                
                break;
            case Type.Output:
                transform.GetComponent<UISprite>().spriteName = "lobby_checkbox";                
                transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("OUTPUT") + " : " + value;                
                break;
            case Type.Hp:
                transform.GetComponent<UISprite>().spriteName = "lobby_checkbox";                
                transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GATE_HP") + " : " + value;                
                break;

        }
    }
}
