/*
 * Streams a local audio file after Start and plays it looping at AudioManager's background volume;
 * on failure it posts a lobby message, stores 1 under Setting_Bg_Index and stops common background
 * music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour
{
    public string musicFilePath;

    private void Start()
    {
        // PlayLocalMusicFile sets the path right after AddComponent, before Start runs.
        if (string.IsNullOrEmpty(musicFilePath) || !AudioManager.ins.playSoundBG) return;
        string url = "file:///" + musicFilePath;
        StartCoroutine(StartLoadMusic(url));
    }
    IEnumerator StartLoadMusic(string url)
    {
        yield return new WaitForEndOfFrame();
        WWW www = new WWW(url);

        yield return www;

        AudioClip clip = www.GetAudioClip();
        if (clip != null)
        {
            // Added to the object named LocalMusicFile, which RefreshBgValume finds by that name.
            AudioSource audios = gameObject.AddComponent<AudioSource>();
            audios.clip = clip;
            audios.loop = true;
            audios.volume = AudioManager.ins.BgVolume;
            audios.Play();
        }
        else
        {
            EC.dispatch(EventList.LOBBY_SHOW_MSG, "音频文件加载失败");
            PlayerPrefs.SetInt("Setting_Bg_Index", 1);
            // This destroys this object too and turns playSoundBG off.
            AudioManager.ins.StopCommonBG("");
        }
    }
}
