/*
 * Plays the game's sounds by name. PlayOneShot looks the name up among m_Clips and plays that clip
 * once on the AudioSource of this object; an unknown name plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : SingletonMB<SoundManager>
{
    public List<AudioClip> m_Clips;

    private AudioSource m_AudioSource;

    private void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlayOneShot(string _Name, float _Volume)
    {
        for (int i = 0; i < m_Clips.Count; ++i)
        {
            if (m_Clips[i].name == _Name)
            {
                m_AudioSource.PlayOneShot(m_Clips[i], _Volume);
                return;
            }
        }
    }
}
