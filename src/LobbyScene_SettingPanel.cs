/*
 * Fills the lobby settings panel from player, language and saved preference state, and turns its
 * buttons into calls on the lobby scene controller. OpenPanel must run before the other handlers,
 * because it looks up the controller that the navigation handlers use. It loads saved values into
 * the UIToggle widgets and ends by calling UpdatePanel. In this class, UpdatePanel is the one
 * place that reads the toggles back, shows the matching indicator child, writes PlayerPrefs and
 * applies the sound and push side effects. Most navigation handlers hide this panel through
 * ClosePanel before they open the next panel.
 */
using UnityEngine;
using System;

public class LobbyScene_SettingPanel : MonoBehaviour {

    /// <summary>
    /// Assigned only in OpenPanel by looking up the object named SceneController, so it stays null
    /// until OpenPanel has run at least once.
    /// </summary>
    LobbyScene_Controller m_pLobbyScene;

	public void OpenPanel()
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        gameObject.SetActive(true);
        // The nickname is passed as an argument to the MY_SHELTER_NICKNAME text, so the language
        // table decides where it appears in the sentence.
        gameObject.transform.Find("MyNickName").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MY_SHELTER_NICKNAME", PlayerManager.GetInst().GetNickName());
        gameObject.transform.Find("ClientVer").GetComponent<UILabel>().text = SubUtill.GetClientVer();
        // Both buttons are hidden on every open and shown again further down only for the GOOGLE
        // channel, so no earlier state carries over.
        gameObject.transform.Find("LeaderboardBtn").gameObject.SetActive(false);
        gameObject.transform.Find("AchievementBtn").gameObject.SetActive(false);
        gameObject.transform.Find("CouponBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("COUPON_INPUT");
        gameObject.transform.Find("MenuGrid2/SocialMappingBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GOOGLE_MAPPING");
        gameObject.transform.Find("CouponBtn").gameObject.SetActive(true);
        // The version label is moved to this fixed local position on each open.
        gameObject.transform.Find("ClientVer").localPosition = new Vector3(65, 530, 0);
        // The GAEM_CENTER channel gets its own mapping label. Every other channel gets the
        // MAPPING_OK text, and GOOGLE also gets the leaderboard and achievement buttons.
        if (PlayerManager.GetInst().ChannelType == Resource_Server.ChannelSetId.GAEM_CENTER)
        {            
            gameObject.transform.Find("MenuGrid2/SocialMappingBtn/MappingAble").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GAMECENTER_MAPPING");
        }
        else 
        {
            gameObject.transform.Find("MenuGrid2/SocialMappingBtn/MappingAble").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MAPPING_OK");

            if (PlayerManager.GetInst().ChannelType == Resource_Server.ChannelSetId.GOOGLE)
            {
                gameObject.transform.Find("LeaderboardBtn").gameObject.SetActive(true);
                gameObject.transform.Find("AchievementBtn").gameObject.SetActive(true);
            }
        }

        // Shows the current base language in its own script. A base language missing from this
        // chain leaves the label with whatever text it already had.
        if (LanguageManager.GetInst().GetBaseLanguage().Equals("Korean"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "한국어";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("English"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "English";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("German"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "Deutsch";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("Turkish"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "Türk";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("Portuguese"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "Português";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("Spanish"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "Español";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("Russian"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "русский";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("French"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "français";
        else if (LanguageManager.GetInst().GetBaseLanguage().Equals("ChineseTraditional"))
            gameObject.transform.Find("MenuGrid2/LanguageBtn/Language").GetComponent<UILabel>().text = "中國語";

        // Shows the raw channel id on the panel.
        gameObject.transform.Find("ChannelId").GetComponent<UILabel>().text = "ChannelId : " + PlayerManager.GetInst().ChannelId;

        // Each key defaults to 1 when it has never been saved, so a fresh install starts with BGM,
        // effects, push and InGameUI turned on.
        if (PlayerPrefs.GetInt("bgmSound", 1) == 1)
            gameObject.transform.Find("MenuGrid1/BgmSound/Btn").GetComponent<UIToggle>().value = true;
        else
            gameObject.transform.Find("MenuGrid1/BgmSound/Btn").GetComponent<UIToggle>().value = false;

        if(PlayerPrefs.GetInt("effectSound", 1) == 1)
            gameObject.transform.Find("MenuGrid1/EffectSound/Btn").GetComponent<UIToggle>().value = true;
        else
            gameObject.transform.Find("MenuGrid1/EffectSound/Btn").GetComponent<UIToggle>().value = false;

        if (PlayerPrefs.GetInt("push", 1) == 1)
            gameObject.transform.Find("MenuGrid1/Push/Btn").GetComponent<UIToggle>().value = true;
        else
            gameObject.transform.Find("MenuGrid1/Push/Btn").GetComponent<UIToggle>().value = false;

        if (PlayerPrefs.GetInt("InGameUI", 1) == 1)
            gameObject.transform.Find("MenuGrid1/InGameUI/Btn").GetComponent<UIToggle>().value = true;
        else
            gameObject.transform.Find("MenuGrid1/InGameUI/Btn").GetComponent<UIToggle>().value = false;
        
        // FixJoyStick is stored inverted: a saved 0 turns the toggle on, and the default 1 leaves
        // it off. UpdatePanel writes back with the same inversion.
        if (PlayerPrefs.GetInt("FixJoyStick", 1) == 0)
            gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn").GetComponent<UIToggle>().value = true;
        else
            gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn").GetComponent<UIToggle>().value = false;

        // The sprite name is the decimal text of the nation code itself, so every code needs a
        // sprite of that name in the atlas.
        gameObject.transform.Find("NationBtn/Sprite").GetComponent<UISprite>().spriteName = PlayerManager.GetInst().m_iNationCode.ToString();

        // Applies the loaded toggles at once. This shows the indicators, re-saves the same values
        // and starts or stops the BGM.
        UpdatePanel();
    }
    public void NationBtn()
    {
        // Hides the panel first; the controller captured by OpenPanel then opens the nation
        // selection panel.
        ClosePanel();
        m_pLobbyScene.OpenNationSelectPanel();
    }
    public void UpdatePanel()
    {
        // Every indicator child is hidden first, so after the branches below exactly one child of
        // each pair is visible.
        gameObject.transform.Find("MenuGrid1/BgmSound/Btn/On").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/BgmSound/Btn/Off").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/EffectSound/Btn/On").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/EffectSound/Btn/Off").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/Push/Btn/On").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/Push/Btn/Off").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/InGameUI/Btn/Right").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/InGameUI/Btn/Left").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn/On").gameObject.SetActive(false);
        gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn/Off").gameObject.SetActive(false);

        if (gameObject.transform.Find("MenuGrid1/BgmSound/Btn").GetComponent<UIToggle>().value)
        {
            gameObject.transform.Find("MenuGrid1/BgmSound/Btn/On").gameObject.SetActive(true);
            PlayerPrefs.SetInt("bgmSound", 1);
            // Play is called on every UpdatePanel run while BGM is on, which includes each
            // OpenPanel and each toggle change.
            SoundManager.Instance.Play("uw_main", 0);

        }
        else
        {            
            gameObject.transform.Find("MenuGrid1/BgmSound/Btn/Off").gameObject.SetActive(true);
            PlayerPrefs.SetInt("bgmSound", 0);
            // Turning BGM off stops the main lobby track by the same name that the on branch
            // plays.
            SoundManager.Instance.Stop("uw_main");
        }

        if (gameObject.transform.Find("MenuGrid1/EffectSound/Btn").GetComponent<UIToggle>().value)
        {
            gameObject.transform.Find("MenuGrid1/EffectSound/Btn/On").gameObject.SetActive(true);
            PlayerPrefs.SetInt("effectSound", 1);
        }
        else
        {
            gameObject.transform.Find("MenuGrid1/EffectSound/Btn/Off").gameObject.SetActive(true);
            PlayerPrefs.SetInt("effectSound", 0);
        }

        if (gameObject.transform.Find("MenuGrid1/Push/Btn").GetComponent<UIToggle>().value)
        {
            gameObject.transform.Find("MenuGrid1/Push/Btn/On").gameObject.SetActive(true);
            PlayerPrefs.SetInt("push", 1);
            
            // The Android and iOS push calls are both made here, whatever the device platform.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.enableService(true);
            LiveOpsPluginIOS.LiveOpsSetRemotePushEnable(true);

        }
        else
        {
            gameObject.transform.Find("MenuGrid1/Push/Btn/Off").gameObject.SetActive(true);
            PlayerPrefs.SetInt("push", 0);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.enableService(false);
            LiveOpsPluginIOS.LiveOpsSetRemotePushEnable(false);

            // Turning push off also deletes the four scheduled local notification types, so
            // reminders queued earlier do not fire.
            LocalPushManager.Instance.DeleteNotification(LocalPushManager.NotificationType.CreateGold);
            LocalPushManager.Instance.DeleteNotification(LocalPushManager.NotificationType.OneDay);
            LocalPushManager.Instance.DeleteNotification(LocalPushManager.NotificationType.ThreeDay);
            LocalPushManager.Instance.DeleteNotification(LocalPushManager.NotificationType.Week);
        }

        if (gameObject.transform.Find("MenuGrid1/InGameUI/Btn").GetComponent<UIToggle>().value)
        {
            // For InGameUI, true shows the Left child and false shows the Right child, unlike the
            // On/Off pairs above.
            gameObject.transform.Find("MenuGrid1/InGameUI/Btn/Left").gameObject.SetActive(true);
            PlayerPrefs.SetInt("InGameUI", 1);
        }
        else
        {
            gameObject.transform.Find("MenuGrid1/InGameUI/Btn/Right").gameObject.SetActive(true);
            PlayerPrefs.SetInt("InGameUI", 0);
        }

        if (gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn").GetComponent<UIToggle>().value)
        {
            gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn/On").gameObject.SetActive(true);
            // Saved as 0 when the toggle is on, which matches the inverted read in OpenPanel.
            PlayerPrefs.SetInt("FixJoyStick", 0);
        }
        else
        {
            gameObject.transform.Find("MenuGrid1/FixJoyStick/Btn/Off").gameObject.SetActive(true);
            PlayerPrefs.SetInt("FixJoyStick", 1);
        }
    }
    public void CouponBtn()
    {
        ClosePanel();
        // The open animation is started on the coupon panel before that panel's own OpenPanel
        // fills it.
        m_pLobbyScene.OpenPanelAnimation(m_pLobbyScene.m_pCouponPanel);
        m_pLobbyScene.m_pCouponPanel.GetComponent<LobbyScene_CouponPanel>().OpenPanel();
    }
    public void Logout()
    {
        // Does not close this panel; logging out is handed to PhoneManager.
        PhoneManager.Instance.AccountToLogOut();
    }
    public void DropOutBtn()
    { 
        // Leaves this panel open and only shows a confirmation popup tagged with State.DropOut.
        m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("DROPOUT_POPUP"), UI_OkCancel.State.DropOut);
    }
    public void TutorialBtn() 
    {
        // Starts the tutorial without closing this panel.
        TutorialManager.Instance.StartTutorial();
    }

    /// <summary>
    /// Reruns UpdatePanel, so the saved preference, the indicators and the sound and push side
    /// effects follow the new toggle value.
    /// </summary>
    public void SelectToggle() 
    {
        UpdatePanel();
    }

    public void PromoBtn()
    {
        ClosePanel();
        m_pLobbyScene.OpenPromoCodeInputPanel();
    }

    public void CreditsBtn()
    {
        ClosePanel();
        m_pLobbyScene.OpenCreditsPanel();
    }

    public void CafeBtn() {
        Application.OpenURL("http://cafe.naver.com/underworld3");
    }

    public void GuideBtn()
    {
        ClosePanel();
        // The Option state tells the guide list which caller opened it.
        m_pLobbyScene.OpenGuideListPanel(LobbyScene_GuideListPanel.PanelState.Option);
    }

    public void MappingBtn() 
    {
    }
    public void LanguageBtn()
    {
        ClosePanel();
        m_pLobbyScene.OpenLanguagePanel();
    }
    // The board the BP is reported to, asked with the player's own channel.
    public void LeaderboardBtn()
    {
        ClosePanel();
        PlayerManager.ChannelData channel = new PlayerManager.ChannelData();
        channel.m_iType = PlayerManager.GetInst().ChannelType;
        channel.m_strName = PlayerManager.GetInst().ChannelId;
        // Sends a one-element list that holds only the player's own channel, with the string
        // Leaderboard_2 as the second argument.
        m_pLobbyScene.m_pLobbyWebRequest.GetUserNameByChannelId(new System.Collections.Generic.List<PlayerManager.ChannelData> { channel }, "Leaderboard_2");
    }
    public void DailyRewardBtn() 
    {
        ClosePanel();
        // Passes true to OpenDailyRewardPanel.
        m_pLobbyScene.OpenDailyRewardPanel(true);
    }
	public void ClosePanel()
    {
        // Hides the shared dark backdrop along with the panel. It needs m_pLobbyScene, so it works
        // only after OpenPanel has run.
        m_pLobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
    public void MappingRegistBtn() 
    {
        ClosePanel();
        m_pLobbyScene.OpenMappingRegistPanel();
    }
    public void MappingLoginBtn()
    {
        ClosePanel();
        m_pLobbyScene.OpenMappingLoginPanel();
    }

    private string EscapeURL(string url)
    {
        // After URL escaping, plus signs are replaced by %20, so spaces are encoded as %20 in the
        // result.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void InQuireBtn() {
        Application.OpenURL("http://cs2.gamesupport.example/faq/email.do?languageSeq=2&gameSeq=40");
    }

    public void PersonalInfoBtn() {
        Application.OpenURL("http://terms.gamesupport.example/termskr_en.php");
    }
}
