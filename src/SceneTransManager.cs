/*
 * Carries the starting data of the next scene across a scene load. A single lazily created
 * instance keeps the view point, room floors, character list and gate HP for the lobby, and the
 * explorer with the explore/start answer for the play scene. Each Go method stores its arguments
 * before AutoFade loads the scene, so the loaded scene reads them back through the getters.
 * Destroy clears the instance, and the next GetInst builds an empty one.
 */
using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// Keeps what the next scene starts from and loads it.
/// </summary>
public class SceneTransManager
{
    public enum ViewPoint
    {
        ePlayerView,
    }

    private static SceneTransManager m_pInst;

    private ViewPoint m_eViewPoint;
    private List<RoomManager.RoomFloorData> m_lRoomFloorData;
    private List<CharacterManager.CharacterOwn> m_lCharacterList;
    private int m_iGateHp;

    private CharacterManager.CharacterOwn m_pPlayCharacter;
    private JsonObjectCollection m_jExploreData;

    static public SceneTransManager GetInst()
    {
        if (m_pInst == null)
        {
            m_pInst = new SceneTransManager();
        }

        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The lobby starts from these floors, characters and gate HP.
    /// </summary>
    public void GoToLobbyScene(ViewPoint eViewPoint, List<RoomManager.RoomFloorData> lRoomFloorData, List<CharacterManager.CharacterOwn> lCharacterList, object pSceneData, int iGateHp)
    {
        m_eViewPoint = eViewPoint;
        // The lists are kept by reference, so later changes the caller makes to them show in what
        // the lobby reads.
        m_lRoomFloorData = lRoomFloorData;
        m_lCharacterList = lCharacterList;
        m_iGateHp = iGateHp;

        AutoFade.LoadLevel("LobbyScene");
    }

    /// <summary>
    /// The run starts with this character and the explore/start answer.
    /// </summary>
    public void GoToPlayScene(CharacterManager.CharacterOwn pCharacter, JsonObjectCollection jExploreData)
    {
        m_pPlayCharacter = pCharacter;
        m_jExploreData = jExploreData;

        AutoFade.LoadLevel("PlayScene");
    }

    public ViewPoint GetViewPoint()
    {
        return m_eViewPoint;
    }

    public List<RoomManager.RoomFloorData> GetRoomFloorList()
    {
        return m_lRoomFloorData;
    }

    public List<CharacterManager.CharacterOwn> GetCharacterList()
    {
        return m_lCharacterList;
    }

    public int GetGateHp()
    {
        return m_iGateHp;
    }

    /// <summary>
    /// Lets the gate HP change between loads, as the repairGateHp answer does, so GetGateHp reads
    /// the repaired value.
    /// </summary>
    public void SetGateHp(int iGateHp)
    {
        m_iGateHp = iGateHp;
    }

    public CharacterManager.CharacterOwn GetPlayCharacter()
    {
        return m_pPlayCharacter;
    }

    public JsonObjectCollection GetExploreData()
    {
        return m_jExploreData;
    }
}
