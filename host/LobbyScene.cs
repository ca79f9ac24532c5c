using UnityEngine;

public static partial class Scenes
{
    static void BuildLobbyScene()
    {
    }

    // The reward result panel, shared by the lobby and the play scene's market.
    public static LobbyScene_RewardResultPanel RewardResultPanel(GameObject parent)
    {
        return Node<LobbyScene_RewardResultPanel>("RewardResultPanel", parent, false); // PENDING W3
    }
}
