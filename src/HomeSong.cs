/*
 * Unmutes a growing number of the child AudioSources as the player's delivered-item count rises.
 * The AudioSources are gathered once in Start, and their mute flags are reapplied every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeSong : MonoBehaviour
{
    public Player player;
    private List<bool> activeInstruments = new List<bool>();
    private bool isSongActive;
    private float currentSongVolume;
    private AudioSource[] instruments;
    // Start is called before the first frame update
    private void Start()
    {
        instruments = GetComponentsInChildren<AudioSource>();
        for (int i = 0; i <instruments.Length; i++)
        {
            activeInstruments.Add(false);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        for (int i = 0; i < activeInstruments.Count; i++)
        {
            // Integer division: index i plays when i ≤ n/2. With 0 items only index 0 plays; with
            // 5 items, 5/2=2, so indices 0–2 play.
            if (i <= player.numItemsCollected/2)
                activeInstruments[i] = true;
            else
                activeInstruments[i] = false;
        }
        for (int i = 0; i < activeInstruments.Count; i++)
        {
            if (activeInstruments[i] == false)
                instruments[i].mute = true;
            else
                instruments[i].mute = false;
        } 
    }
}
