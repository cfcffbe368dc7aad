/*
 * Plays note tracks on a fixed beat. Start creates one AudioSource child per clip in
 * audioClips_for_piano, then schedules _random_to_play every 0.125 s after one second. Each tick
 * plays every note index in the current Tune_Track together and advances to the next track. After
 * the last track it resets and cancels the repeat. _invoke_tune_play can replace the tracks and
 * restart from the first beat.
 */
using System.Collections.Generic;
using UnityEngine;

public class System_piano : MonoBehaviour
{
    [Tooltip("放于此物体的AudioClip")]
    public AudioClip[] audioClips_for_piano;
    public GameObject Tune_object;
    public List<AudioSource> Tunes;
    public AudioSource Clicker_audio;
    private AudioSource Current_AudioSource;

    [Tooltip("此物体生成的随机音乐轨迹")]
    public List<Tune_Track> Tune_Tracks_start = new List<Tune_Track>(); 
    void _initialize()
    {
        int num = audioClips_for_piano.Length;
        int i = 0;
        while (num > 0)
        {
            GameObject Tune = GameObject.Instantiate(Tune_object, transform);
            Tune.name = "Tune_" + audioClips_for_piano[i].name;
            Tune.GetComponent<AudioSource>().clip = audioClips_for_piano[i];
            Tunes.Add(Tune.GetComponent<AudioSource>());
            num--;
            i++;
        }
    }
    int index_beat=0;
    void _random_to_play()
    {


        if (index_beat < Tune_Tracks_start.Count)
        {
            int i = 0;
            while (i < Tune_Tracks_start[index_beat].values.Length)
            {
                // Track values index into Tunes, which follows the clip order, so value 2 plays
                // the third clip.
                Current_AudioSource = Tunes[Tune_Tracks_start[index_beat].values[i]];
                if (Current_AudioSource != null)
                {
                    Current_AudioSource.Play();
                }
                i++;
            }

             index_beat++;
        }
        else
        {
            index_beat = 0;
            CancelInvoke("_random_to_play");
        }
    }
    public void _invoke_tune_play(List<Tune_Track> in_tune_tracks, float time_delay, float time_repeat)
    {
        Tune_Tracks_start = in_tune_tracks;
        // Cancelling before resetting index_beat leaves a single repeating schedule starting at
        // the first track. The two-argument overload does neither and continues from the current
        // index_beat.
        CancelInvoke("_random_to_play");
        index_beat = 0;

        InvokeRepeating("_random_to_play", time_delay, time_repeat);
    }
    public void _invoke_tune_play(float time_delay, float time_repeat)
    {
        InvokeRepeating("_random_to_play", time_delay, time_repeat);
    }
    /// <summary>
    /// 心跳敲击乐
    /// </summary>
    public void _click_play()
    {
        Clicker_audio.Play();
    }
    void Start()
    {
        _initialize();
        _invoke_tune_play(1, 0.125f);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
        }
    }
}
