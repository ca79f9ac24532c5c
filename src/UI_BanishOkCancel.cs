/*
 * Confirmation panel for removing characters. Show stores a State and JSON data and fills two
 * labels. OkBtn turns the stored state into a RemoveCharacter call on the lobby's web request
 * object, or, for bulk removals, into a warning panel. OkBtn acts on whatever the last Show
 * stored, and both buttons close the panel first.
 */
using UnityEngine;
using ChemiJson;

public class UI_BanishOkCancel : MonoBehaviour
{
	public enum State
	{
		CitizenKick,
		WaitCitizenKick,
		WaitMutationKick,
		CitizenAllRemove,
		MutationAllRemove,
	}
	State m_eState = State.CitizenKick;
	/// <summary>
	/// Only read by the CitizenKick and WaitCitizenKick branches, which need an "isListKick" entry.
	/// </summary>
	JsonObjectCollection m_pJsonData;

	public void Show(string str1, string str2, State state, JsonObjectCollection jsonData)
	{
		gameObject.SetActive(true);
		m_eState = state;
		m_pJsonData = jsonData;
		transform.Find("Label1").GetComponent<UILabel>().text = str1;
		transform.Find("Label2").GetComponent<UILabel>().text = str2;
	}

	public void OkBtn()
	{
		ClosePanel();

		if (m_eState == State.CitizenKick)
		{
			LobbyScene_Controller m_pLobbyCon = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
			System.Collections.Generic.List<int> characterSrlList = new System.Collections.Generic.List<int>();
			characterSrlList.Add(m_pLobbyCon.m_pSelectCharacter.m_iId);

			// The value is turned to text and parsed, so it must read as "true" or "false" in any
			// letter case. The flag picks code 1 or 5 here, and 2 or 6 in the next branch.
			if (bool.Parse(((object)m_pJsonData["isListKick"].GetValue()).ToString()))
			{
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(characterSrlList, 1);
			}
			else
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(characterSrlList, 5);
		}

		else if (m_eState == State.WaitCitizenKick)
		{
			LobbyScene_Controller m_pLobbyCon = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
			System.Collections.Generic.List<int> characterSrlList = new System.Collections.Generic.List<int>();
			characterSrlList.Add(m_pLobbyCon.m_pSelectCharacter.m_iId);

			if (bool.Parse(((object)m_pJsonData["isListKick"].GetValue()).ToString()))
			{
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(characterSrlList, 2);
			}
			else
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(characterSrlList, 6);
		}

		else if (m_eState == State.WaitMutationKick)
		{
			LobbyScene_Controller m_pLobbyCon = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
			System.Collections.Generic.List<int> characterSrlList = new System.Collections.Generic.List<int>();
			characterSrlList.Add(m_pLobbyCon.m_pSelectCharacter.m_iId);
			m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(characterSrlList, 3);
		}

		else if (m_eState == State.CitizenAllRemove)
		{
			LobbyScene_Controller m_pLobbyCon = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
			System.Collections.Generic.List<int> charSrlList = new System.Collections.Generic.List<int>();

			// Only grade 2 waiting characters are collected, but the warning checks every waiting
			// character. If any has a rare type above 1, the OK/Cancel warning opens and no
			// removal is sent from here.
			bool isExistRareWarning = false;


			for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
			{
				if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 2)
				{
					charSrlList.Add(PlayerManager.GetInst().m_lWaitCharacterList[i].m_iId);
				}
				if (isExistRareWarning == false)
				{
					if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iRareType > 1)
					{
						isExistRareWarning = true;
					}
				}
			}
			if (isExistRareWarning)
			{
				m_pLobbyCon.OpenOkCancelPanel(LanguageManager.GetInst().GetText("WAIT_CITIZEN_ALL_KICK_WARNING"),
					UI_OkCancel.State.CitizenAllRemoveOk, true, null);
			}
			else
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(charSrlList, 2);
		}

		else if (m_eState == State.MutationAllRemove)
		{
			LobbyScene_Controller m_pLobbyCon = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
			System.Collections.Generic.List<int> charSrlList = new System.Collections.Generic.List<int>();

			bool isExistRareWarning = false;

			for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
			{
				if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 1)
				{
					charSrlList.Add(PlayerManager.GetInst().m_lWaitCharacterList[i].m_iId);
				}

				if (isExistRareWarning == false)
				{
					// Mirrors the branch above: grade 1 characters are collected, any waiting
					// character at pollution level 3 or higher triggers the warning, and otherwise
					// the list is sent with code 3.
					if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iStartPollutionLevel >= 3)
					{
						isExistRareWarning = true;
					}
				}

			}
			if(isExistRareWarning)
            {
				m_pLobbyCon.OpenOkCancelPanel(LanguageManager.GetInst().GetText("WAIT_MUTATION_ALL_KICK_WARNING"),
					UI_OkCancel.State.MutationAllRemoveOk, true, null);
            }
			else
				m_pLobbyCon.m_pLobbyWebRequest.RemoveCharacter(charSrlList, 3);
		}

	}

	public void CancelBtn()
	{
		ClosePanel();
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
		// Expects the parent to carry a UI_FeedbackPanel, whose black background is hidden along
		// with the panel.
		transform.parent.GetComponent<UI_FeedbackPanel>().m_pBlackBack.SetActive(false);
	}
}
