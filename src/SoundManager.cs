using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound effects. Each channel plays one sound at a time (channel 0 is the music);
/// the music honours the bgmSound preference and the effects the effectSound preference, both on
/// by default, as the settings panel writes them. No audio is rendered: the manager keeps what
/// plays.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public const int BGM_CHANNEL = 0;

    public class PlayingSound
    {
        public string m_strName;
    }

    private static SoundManager m_Instance = null;
    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("SoundManager");
                m_Instance = pObj.AddComponent<SoundManager>();
            }
            return m_Instance;
        }
    }

    public Dictionary<int, PlayingSound> m_dPlayingSound = new Dictionary<int, PlayingSound>();

    // The last one-shot effect played.
    public string m_strLastShot;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    private static bool IsChannelOn(int channel)
    {
        if (channel == BGM_CHANNEL)
            return PlayerPrefs.GetInt("bgmSound", 1) == 1;
        return PlayerPrefs.GetInt("effectSound", 1) == 1;
    }

    public void Play(string name, int channel)
    {
        Play(name, channel, false);
    }

    /// <summary>
    /// Plays a sound on a channel in place of what played there; a sound already playing there
    /// goes on undisturbed. Nothing plays while the channel's preference is off.
    /// </summary>
    public void Play(string name, int channel, bool isLoop)
    {
        if (!IsChannelOn(channel))
            return;

        PlayingSound playing;
        if (m_dPlayingSound.TryGetValue(channel, out playing) && playing.m_strName == name)
        {
            return;
        }

        playing = new PlayingSound();
        playing.m_strName = name;
        m_dPlayingSound[channel] = playing;
    }

    /// <summary>
    /// A one-shot effect over whatever plays, unless effects are off.
    /// </summary>
    public void PlayShot(string name)
    {
        if (!IsChannelOn(-1))
            return;

        m_strLastShot = name;
    }

    /// <summary>
    /// Stops the sound on every channel that plays it.
    /// </summary>
    public void Stop(string name)
    {
        List<int> channels = new List<int>();
        foreach (KeyValuePair<int, PlayingSound> pair in m_dPlayingSound)
        {
            if (pair.Value.m_strName == name)
                channels.Add(pair.Key);
        }
        for (int i = 0; i < channels.Count; i++)
            m_dPlayingSound.Remove(channels[i]);
    }

    public bool IsPlaying(string name)
    {
        foreach (KeyValuePair<int, PlayingSound> pair in m_dPlayingSound)
        {
            if (pair.Value.m_strName == name)
                return true;
        }
        return false;
    }
}
