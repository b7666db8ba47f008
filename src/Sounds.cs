/*
 * Awake stores the instance in the static menu field for other code to reach. PlaySound plays the
 * first clip whose name matches exactly, and nothing when none does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the menu's sounds by name.
/// </summary>
public class Sounds : MonoBehaviour
{
    public static Sounds menu;

    public AudioSource source;

    public List<AudioClip> clips;

    private void Awake()
    {
        menu = this;
    }

    public void PlaySound(string name)
    {
        AudioClip clip = clips.Find(c => c.name == name);
        if (clip != null)
        {
            source.PlayOneShot(clip);
        }
    }
}
