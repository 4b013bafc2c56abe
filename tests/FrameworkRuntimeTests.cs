/*
 * Exercises the framework's audio, timer, coroutine and scene-persistence code at runtime. Most
 * tests first call Game.Start, which resets the engine and starts a fresh run. They then advance
 * time with EngineHost.Frame and EngineHost.Wait. Audio checks read AudioManager.ins only after
 * one frame, and they read the private source pool by reflection. Timer checks depend on the exact
 * order of callbacks across each wait, so the chosen delays decide the expected logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FrameworkRuntimeTests
{
    /// <summary>
    /// Only the name matters: the voice pools sort clips by it and the assertions compare it.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    // The game under test (a new run: its own AudioManager).
    static AudioManager Audio()
    {
        Game.Start();
        EngineHost.Frame();
        return AudioManager.ins;
    }

    /// <summary>
    /// Returns go's direct children in transform order; the call-out check uses it to find the
    /// sources placed under the camera.
    /// </summary>
    static List<GameObject> Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();

    [Fact]
    public void Audio_BackgroundMusic_PooledEffects_CallOutsBySex_AndPlayerVoice()
    {
        AudioManager audio = Audio();
        GameObject camera = Camera.main.gameObject;

        audio.PlayCommonBG(AudioResConst.LOBBY_BG);
        // The common background music plays from the first child of the static backgroundGo
        // holder, looping, and BgVolume is applied to it at once.
        AudioSource bg = AudioManager.backgroundGo.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal(AudioResConst.LOBBY_BG, bg.clip.name);
        Assert.True(bg.loop);
        audio.BgVolume = 0.2f;
        Assert.Equal(0.2f, bg.volume);
        Assert.True(audio.IsPlayingBgMusic());
        // Music from bundles loading at once: each plays its own bundle's clip; the camera's follows the volume.
        new GameObject("loadScene");
        audio.PlayBG(AudioResConst.ROOM_BG);
        audio.PlayLoginBG(AudioResConst.LOGIN_BG);
        // Both bundles load over several frames, so frames run until both sources exist, for up to
        // Until's default ten seconds.
        Assert.True(Game.Until(() => camera.GetComponent<AudioSource>() != null && GameObject.Find("loadScene").GetComponent<AudioSource>() != null));
        Assert.Same(AssetBundle.LoadFromFile(Common.GetAssetsPath("audio/102_room_bg.assetbundle")).LoadAsset<AudioClip>("102_room_bg"), camera.GetComponent<AudioSource>().clip);
        audio.BgVolume = 0.3f;
        Assert.Equal(0.3f, camera.GetComponent<AudioSource>().volume);
        audio.StopCommonBG();
        // IsPlayingBgMusic is read only after a frame has run following StopCommonBG.
        EngineHost.Frame();
        Assert.False(audio.IsPlayingBgMusic());

        // At most three of one clip at once; a finished source goes back to the pool and is used again.
        AudioSource[] outs = Enumerable.Range(0, 4).Select(i => audio.Play(AudioResConst.OUT_CARD)).ToArray();
        // Four requests for one clip give three sources; the fourth Play returns null.
        Assert.Equal(3, outs.Count(s => s != null));
        Assert.Null(outs[3]);
        // The 1.2 s wait lets the three sources finish and be deactivated, so the next Play hands
        // back one of them rather than a new source.
        EngineHost.Wait(1.2f);
        Assert.All(outs.Take(3), s => Assert.False(s.gameObject.activeSelf));
        Assert.Contains(audio.Play(AudioResConst.OUT_CARD), outs);

        // Cleared before the voice bundle comes: a call-out finds no clip and plays nothing.
        audio.Clear();
        audio.PlayRoom("peng", 2);
        // The voice bundle that the login screen preloads (its clips named by the start): each goes to the man's or the
        // woman's pool by name.
        audio.SetLocalAudio(AssetBundle.LoadFromFile(Common.GetAssetsPath("audio/sc.assetbundle")));
        // Only active sources are counted, so recycled ones from earlier plays are left out. The
        // two calls after SetLocalAudio must leave manwan_5 and woman_peng playing.
        audio.PlayRoom(0x15, 1);
        audio.PlayRoom("peng", 2);
        var calls = Children(camera).Select(c => c.GetComponent<AudioSource>()).Where(s => s != null && s.gameObject.activeSelf).Select(s => s.clip.name).ToList();
        Assert.Contains("manwan_5", calls);
        Assert.Contains("woman_peng", calls);

        // A voice plays once and is recycled once.
        audio.PlayVoice("voice_probe");
        EngineHost.Wait(1.2f);
        // audioPool is private and static, keyed by a prefix plus the clip name; one queued entry
        // shows the voice source was returned exactly once.
        var pool = (Dictionary<string, Queue<AudioSource>>)typeof(AudioManager).GetField("audioPool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Single(pool["Audio:voice_probe"]);

        bool ended = false;
        // The callback runs when the player voice ends; its voice object under the camera is
        // destroyed by then, which Unity's == null reports.
        audio.PlayPlayerVoice(Clip("player"), () => ended = true);
        GameObject voice = camera.transform.Find("voice").gameObject;
        EngineHost.Wait(1.2f);
        Assert.True(ended);
        Assert.True(voice == null);
    }

    [Fact]
    public void VoicePools_StripEachOwnPrefix_AndCycleThroughVariants()
    {
        LocalAudioPool man = new LocalAudioPool(0);
        LocalAudioPool woman = new LocalAudioPool(1);
        man.AnalyzeAudio(new[] { Clip("man_fangpao"), Clip("man_1tong_a"), Clip("man_1tong_b") });
        woman.AnalyzeAudio(new[] { Clip("woman_fangpao") });
        Assert.Equal("man_fangpao", man.other["fangpao"].name);
        Assert.Equal("woman_fangpao", woman.other["fangpao"].name);
        Assert.Equal(new[] { "man_1tong_a", "man_1tong_b", "man_1tong_a" }, new[] { man.GetClip(0x21), man.GetClip(0x21), man.GetClip(0x21) }.Select(c => c.name));
        Assert.Null(man.GetClip(0x29));
    }

    [Fact]
    public void LocalMusicFile_PlaysTheFileAsBackground()
    {
        AudioManager audio = Audio();
        string file = System.IO.Path.Combine(System.IO.Directory.CreateTempSubdirectory("music").FullName, "song.mp3");
        System.IO.File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        audio.BgVolume = 0.3f;
        audio.PlayLocalMusicFile(file);
        Assert.True(Game.Until(() => GameObject.Find("BgMusic/LocalMusicFile")?.GetComponent<AudioSource>() != null));
        AudioSource source = GameObject.Find("BgMusic/LocalMusicFile").GetComponent<AudioSource>();
        Assert.Equal("song", source.clip.name);
        Assert.True(source.loop);
        Assert.Equal(0.3f, source.volume);
    }

    [Fact]
    public void Timers_OneShotRepeatingArgsStopContinueRestartRemove_AndDelayedCalls()
    {
        Game.Start();
        TimerManager timers = TimerManager.ins;
        var log = new List<string>();
        object owner = new object();
        timers.AddTimer(owner, "once", 0.3f, () => log.Add("once"));
        timers.AddTimer(owner, "once", 0.1f, () => log.Add("duplicate")); // a taken name is ignored
        // Ticks with t every 0.2 s, three times, then logs end with e. By 0.5 s the log reads tick
        // (0.2), args (0.25), once (0.3), delayed (0.35), tick (0.4). The duplicate named once is
        // dropped, so its 0.1 s callback never runs.
        timers.AddTimer(this, "thrice", 0.2f, 3, p => log.Add("tick " + p), "t", e => log.Add("end " + e), "e", false);
        timers.AddTimerArgs(this, "args", "triggerTime", 0.25f, "callBack", (Action<object>)(p => log.Add("args " + p)), "param", 7);
        timers.AddTimer(this, "held", 0.1f, () => log.Add("held"));
        timers.StopTimer("held");
        timers.AddTimer(owner, "gone", 0.1f, () => log.Add("gone"));
        timers.RemoveTimer("gone");
        CoroutineManager.ins.DelayInvoke(() => log.Add("delayed"), 0.35f);

        EngineHost.Wait(0.5f);
        Assert.Equal(new[] { "tick t", "args 7", "once", "delayed", "tick t" }, log);
        // held resumes at 0.5 s and fires before the third tick at 0.6 s, which is followed by end
        // e.
        timers.ContinueTimer("held");
        EngineHost.Wait(0.3f);
        Assert.Equal(new[] { "tick t", "args 7", "once", "delayed", "tick t", "held", "tick t", "end e" }, log.Take(8));

        log.Clear();
        timers.AddTimer(owner, "restart", 0.3f, () => log.Add("restart"));
        timers.AddTimer(owner, "owned", 0.3f, () => log.Add("owned"));
        EngineHost.Wait(0.2f);
        timers.RestartTimer("restart");
        // Removing by owner drops both restart and owned, so neither logs. restart2, added
        // afterwards, fires between the 0.2 s and 0.4 s marks.
        timers.RemoveTimer(owner);
        timers.AddTimer(owner, "restart2", 0.3f, () => log.Add("restart2"));
        EngineHost.Wait(0.2f);
        Assert.Empty(log);
        EngineHost.Wait(0.2f);
        Assert.Equal(new[] { "restart2" }, log);

        // Two singles are logged: 0.5 s plus 0.6 s of running time passes the 1 s trigger once,
        // the update made while stopped adds nothing, and startCallBack accounts for the other.
        HTimer single = new HTimer(TimerManager.Hash("triggerTime", 1f, "callBack", (Action)(() => log.Add("single")), "startCallBack", true));
        single.Update(0.5f);
        single.Stop();
        single.Update(1f);
        single.Continue();
        single.Update(0.6f);
        Assert.Equal(new[] { "restart2", "single", "single" }, log);
    }

    /// <summary>
    /// Run on two hosts at once, so the log interleaves as start, start, after, after.
    /// </summary>
    static IEnumerator Steps(List<string> log)
    {
        log.Add("start");
        yield return new WaitForSeconds(0.2f);
        log.Add("after");
    }

    [Fact]
    public void CoroutineHosts_AndObjectsThatOutliveTheirScene()
    {
        Game.Start();
        var log = new List<string>();
        CoroutineMgr.instance.StartCoroutine(Steps(log));
        CoroutineManager.ins.StartLoader(Steps(log));
        GameObject kept = new GameObject("Kept");
        // Across LoadScene, Kept (through NotDestory) and the CoroutineMgr host survive, while
        // SceneRoot goes with the old scene.
        kept.AddComponent<NotDestory>();
        new GameObject("SceneRoot");
        EngineHost.Wait(0.3f);
        Assert.Equal(new[] { "start", "start", "after", "after" }, log);

        SceneManager.LoadScene("lobby");
        EngineHost.Frame();
        Assert.NotNull(GameObject.Find("Kept"));
        Assert.NotNull(GameObject.Find("CoroutineMgr"));
        Assert.Null(GameObject.Find("SceneRoot"));
    }
}
