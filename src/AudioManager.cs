/*
 * Creates, on first need, one object that survives scene loads and carries two audio sources: one
 * for one-shot sounds and one looping source for music. Clips are loaded by id under Resources.
 * The enum overloads of PlayAudio cast to that id and pass through PlayAudioByName. The mute flag
 * is read from PlayerPrefs on each call.
 */
using UnityEngine;

/// <summary>
/// Sounds and background music, loaded from Resources "Audio/&lt;id or name&gt;". Muting (kept in
/// PlayerPrefs) silences both.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    const string MuteKey = "AudioMute";
    AudioSource soundSource;
    AudioSource musicSource;
    /// <summary>
    /// -1 means no music has started yet, so a first PlayMusic call with any other id loads its
    /// clip.
    /// </summary>
    int musicId = -1;

    public bool AudioMute
    {
        get { return PlayerPrefs.GetInt(MuteKey, 0) == 1; }
    }

    public void SetMute(bool mute)
    {
        PlayerPrefs.SetInt(MuteKey, mute ? 1 : 0);
        PlayerPrefs.Save();
        // SetMute can come before any sound has played, so the sources are made here first.
        Sources();
        musicSource.mute = mute;
        soundSource.mute = mute;
    }

    void Sources()
    {
        if (soundSource != null && musicSource != null)
            return;
        GameObject go = new GameObject("AudioManager");
        Object.DontDestroyOnLoad(go);
        soundSource = go.AddComponent<AudioSource>();
        musicSource = go.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void PlayAudio(int id)
    {
        PlayAudioByName(id.ToString());
    }

    public void PlayAudio(AudioResType type)
    {
        PlayAudio((int)type);
    }

    public void PlayAudio(ConfigAudio.EAudio type)
    {
        PlayAudio((int)type);
    }

    public void PlayAudioByName(string name)
    {
        // Muted sounds are skipped before loading. Music still loads and plays, only muted, so
        // unmuting lets it be heard.
        if (AudioMute)
            return;
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + name);
        if (clip == null)
            return;
        Sources();
        soundSource.PlayOneShot(clip);
    }

    /// <summary>Loops the music of this id; the one already playing goes on without a restart.</summary>
    public void PlayMusic(int id)
    {
        Sources();
        // The same id only returns early while the source plays; a stopped source reloads and
        // restarts the clip.
        if (musicId == id && musicSource.isPlaying)
            return;
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + id);
        if (clip == null)
            return;
        musicId = id;
        musicSource.clip = clip;
        musicSource.mute = AudioMute;
        musicSource.Play();
    }
}
