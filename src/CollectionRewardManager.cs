/*
 * Holds the collection reward data that the lobby panels share: theme definitions, character
 * reward definitions, and the player's server record for each theme. The Instance property creates
 * a GameObject with this component on first use, and Awake keeps that object across scene loads.
 * ParseEvent replaces all server records from a JSON array. ParseEventOne inserts or replaces a
 * single record, matched by its theme id.
 */
using UnityEngine;
using System.Collections.Generic;
using ChemiJson;

public class CollectionRewardManager : MonoBehaviour
{
    private static CollectionRewardManager m_Instance = null;

    /// <summary>
    /// 인스턴스에 접근하기 위한 프로퍼티.
    /// </summary>
    public static CollectionRewardManager Instance
    {
        // The first access creates the object. Awake runs during AddComponent, so
        // DontDestroyOnLoad is applied right away.
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("CollectionRewardManager").AddComponent<CollectionRewardManager>();
            }

            return m_Instance;
        }
    }

    [System.Serializable]
    public class ThemaData
    {
        /// <summary>
        /// 컬렉션 리워드 ID
        /// </summary>
        public int id;

        /// <summary>
        /// 컬렉션 보상 아이템 정보 (보상타입)
        /// </summary>
        public int reward_Type;

        /// <summary>
        /// 컬렉션 보상 아이템 정보 (보상 ref_id)
        /// </summary>
        public int reward_RefId;

        /// <summary>
        /// 컬렉션 보상 아이템 정보 (보상 ref)
        /// </summary>
        public int reward_Ref;

        /// <summary>
        /// 컬렉션 리워드 캐릭터 리스트
        /// </summary>
        public List<CharacterData> list_Character;
    }

    [System.Serializable]
    public class CharacterData
    {
        public int id; //컬렉션 리워드 보상 id
        public int characterId; //캐릭터 id

        public int reward_Type; //보상타입
        public int reward_RefId; //보상 refId
        public int reward_Ref; //보상 ref
    }

    [System.Serializable]
    public class CharacterCollectionData
    {
        public int srl;
        public int id;

        /// <summary>
        /// Character ids whose reward has been received. Theme rows count a character as collected
        /// when its id is in this list.
        /// </summary>
        public List<int> characterReward;

        /// <summary>
        /// Theme rows treat 0 as not yet claimed and 1 as already claimed.
        /// </summary>
        public int rewardComplete;
    }

    [SerializeField]
    public List<ThemaData> list_ThemaData = new List<ThemaData>();

    [SerializeField]
    public List<CharacterData> list_Character = new List<CharacterData>();

    [SerializeField]
    public List<CharacterCollectionData> list_ServerData = new List<CharacterCollectionData>();

    public void ParseEvent(JsonArrayCollection data)
    {
        // The list is cleared first, so the array replaces every record instead of adding to them.
        list_ServerData.Clear();
        for (int i = 0; i < data.Count; ++i)
        {
            var json = (JsonObjectCollection)data[i];

            CharacterCollectionData tempData = new CharacterCollectionData();
            // Each value is converted through its string form. A non-numeric value makes int.Parse
            // throw and stops the parse partway, with the earlier records already added.
            tempData.srl = int.Parse(json["srl"].GetValue().ToString());
            tempData.id = int.Parse(json["id"].GetValue().ToString());
            tempData.rewardComplete = int.Parse(json["rewardComplete"].GetValue().ToString());
            JsonArrayCollection ja = (JsonArrayCollection)json["characterReward"];

            tempData.characterReward = new List<int>();
            for (int j = 0; j < ja.Count; ++j)
            {
                tempData.characterReward.Add(int.Parse(ja[j].GetValue().ToString()));
            }

            list_ServerData.Add(tempData);
        }
    }

    public void ParseEventOne(JsonObjectCollection data)
    {
        CharacterCollectionData tempData = new CharacterCollectionData();
        tempData.srl = int.Parse(data["srl"].GetValue().ToString());
        tempData.id = int.Parse(data["id"].GetValue().ToString());
        tempData.rewardComplete = int.Parse(data["rewardComplete"].GetValue().ToString());
        JsonArrayCollection ja = (JsonArrayCollection)data["characterReward"];
        tempData.characterReward = new List<int>();
        for (int j = 0; j < ja.Count; ++j)
        {
            tempData.characterReward.Add(int.Parse(ja[j].GetValue().ToString()));
        }

        // If a record with the same id exists, every entry with that id is overwritten by the new
        // object; otherwise the record is appended.
        var findData = list_ServerData.Find(r => r.id == tempData.id);

        if(findData == null)
        {
            list_ServerData.Add(tempData);
        }
        else
        {
            for (int i = 0; i < list_ServerData.Count; ++i)
            {
                if (list_ServerData[i].id == tempData.id)
                {
                    list_ServerData[i] = tempData;
                }
            }
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        // Init only logs, but calling it through Instance makes sure the manager object exists.
        SubUtill.ShowLog("CollectionRewardManager 활성화");
    }
}
