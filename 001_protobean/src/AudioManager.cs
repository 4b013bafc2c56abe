/*
 * Plays game audio through a lazily created singleton: pooled effects and voices, background
 * music, and per-sex clips from two LocalAudioPool instances. Effects pass through CreateAudio,
 * which reuses an inactive AudioSource queued under its GameObject name or builds a new object
 * named "Audio:" plus the clip under the emitter. The players then schedule RecycleAudio through
 * TimerManager after the clip length, which deactivates the source and queues it again. Play
 * counts live non-looping copies per name in audioCount to enforce MAX_SAME_AUDIO. Background
 * music takes three routes: children of the persistent BgMusic object, the main camera's source
 * fed from an asset bundle, and the loadScene object's source.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using System;

public class AudioManager
{
	/// <summary>
	/// Looping sources started by Play; Clear destroys their GameObjects.
	/// </summary>
	private List<AudioSource> audioList = new List<AudioSource>();
	/// <summary>
	/// Live non-looping sources from Play, keyed by GameObject name ("Audio:" plus clip); Play
	/// refuses a new copy once a list holds MAX_SAME_AUDIO, and RecycleAudio removes entries.
	/// </summary>
	private Dictionary<string, List<AudioSource>> audioCount = new Dictionary<string, List<AudioSource>>();
	public Dictionary<string, AudioClip> attackAudioList = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Static, so pooled sources outlive the instance; each queue holds deactivated sources under
	/// their GameObject name, still parented where they were first created.
	/// </summary>
	private static Dictionary<string, Queue<AudioSource>> audioPool = new Dictionary<string, Queue<AudioSource>>();
	/// <summary>
	/// With 3, a fourth concurrent Play of the same clip returns null until RecycleAudio frees one
	/// of the three.
	/// </summary>
	private static int MAX_SAME_AUDIO = 3;
	/// <summary>
	/// Bundle clips by name from SetLoadCommonAudio; CreateAudio(string) checks here before falling
	/// back to Resources.
	/// </summary>
	private static Dictionary<string, AudioClip> allCommonAudio = new Dictionary<string, AudioClip>();


	public static string ATTACK_SOUND_FOLDER = "attack/";
	public float effectVolume = 0.75f;
	private float bgVolume = 0.5f;
	public bool playSoundEffect = true;
	/// <summary>
	/// Set false by StopCommonBG and by nothing else in this class; it gates PlayCommonBG,
	/// RefreshBgValume and MusicPlayer.
	/// </summary>
	public bool playSoundBG = true;
	private List<GameObject> voiceList = new List<GameObject>();
	/// <summary>
	/// Key present means effects on (PlayLogin reads it); for SoundBGMute the polarity is reversed,
	/// key present means music muted.
	/// </summary>
	private const string SoundEffect = "SoundEffect";
	private const string SoundBGMute = "SoundBGMute";
	/// <summary>
	/// Survives scene loads; its children are the players started by PlayCommonBG and
	/// PlayLocalMusicFile.
	/// </summary>
	public static GameObject backgroundGo;

	private static AudioManager instance = null;
	private List<string> loadingList = new List<string>();
	public static AudioManager ins
	{
		get
		{
			// The first access creates a GameObject, so it must come from Unity's main thread.
			if (instance == null)
			{
				instance = new AudioManager();
				backgroundGo = new GameObject("BgMusic");
				GameObject.DontDestroyOnLoad(backgroundGo);
			}
			return instance;
		}

	}

	/// <summary>
	/// Setting it pushes the value to the current music source through RefreshBgValume.
	/// </summary>
	public float BgVolume
	{
		get { return bgVolume; }
		set
		{
			bgVolume = value;
			RefreshBgValume();
		}
	}

	void OnDestroy()
	{
		ClearAudioPool();
	}

	public bool IsPlayingBgMusic()
	{
		// Music started by PlayBG or PlayLoginBG is not counted. Destroy is deferred to the end of
		// the frame, so right after StopCommonBG this can still be true.
		return backgroundGo.transform.childCount > 0;
	}

	#region Common BG

	public void PlayCommonBG(string key)
	{
		if (!playSoundBG)
			return;

		AudioSource AS = CreateAudio(key, backgroundGo.transform);
		AS.loop = true;
		AS.volume = BgVolume;
		// Stored so RefreshBgValume can Find this child by its name ("Audio:" plus key).
		bgMuiscName = AS.gameObject.name;

		if (AS != null)
		{
			AS.Play();
		}
	}

	/// <summary>
	/// key is ignored. Destroy is deferred, so childCount stays fixed while the loop walks the
	/// children; clearing playSoundBG also blocks later PlayCommonBG and MusicPlayer starts.
	/// </summary>
	public void StopCommonBG(string key = null)
	{
		for (int i = 0; i < backgroundGo.transform.childCount; i++)
			GameObject.Destroy(backgroundGo.transform.GetChild(i).gameObject);
		playSoundBG = false;
	}
	#endregion

	#region BG Music File
	public void PlayLocalMusicFile(string filePath)
	{
		GameObject tem = new GameObject("LocalMusicFile");
		tem.transform.SetParent(backgroundGo.transform, false);
		// MusicPlayer's Start loads the file and adds the AudioSource on this same object; until
		// then RefreshBgValume finds the child but no source and changes nothing.
		tem.AddComponent<MusicPlayer>().musicFilePath = filePath;
		bgMuiscName = tem.name;
	}
	/// <summary>
	/// For the BgMusic routes this is the child name to Find; for PlayBG it is the bundle file
	/// name, which also lets PlayBG skip a repeat request.
	/// </summary>
	string bgMuiscName;
	public void RefreshBgValume()
	{
		if (!playSoundBG || bgMuiscName == null)
			return;
		Transform bgTrans = backgroundGo.transform.Find(bgMuiscName);
		// Music that PlayBG started has no child here: it plays on the camera's own source.
		if (bgTrans == null)
			bgTrans = Camera.main.transform;
		AudioSource AS = bgTrans.gameObject.GetComponent<AudioSource>();
		if (AS != null)
		{
			AS.volume = bgVolume;
		}
	}
	#endregion

	#region 播放背景音乐
	public void PlayBG(string fileName)
	{
		// bgMuiscName is set before loading starts, so repeat calls during the load are dropped
		// too; StopBG does not reset it, so the same name will not replay afterward.
		if (bgMuiscName == fileName)
			return;
		bgMuiscName = fileName;
		CoroutineManager.ins.StartLoader(Loads(fileName, PlayBg));
	}
	private void PlayBg(AudioClip clip)
	{
		AudioSource AS = Camera.main.gameObject.GetComponent<AudioSource>();
		if (AS == null)
		{
			AS = Camera.main.gameObject.AddComponent<AudioSource>();
		}
		AS.clip = clip;
		AS.volume = BgVolume;
		AS.Play();
	}
	WWW www;
	/// <summary>
	/// When fileName is already loading, it first waits on www, the most recent request whatever
	/// its file, then still starts its own load. The bundle's bytes go to Util.WriteDownLoadedFile,
	/// the clip named fileName is passed to cb, and the bundle is unloaded.
	/// </summary>
	private IEnumerator Loads(string fileName, System.Action<AudioClip> cb)
	{
		if (loadingList.Contains(fileName))
		{
			yield return www;
		}
		loadingList.Add(fileName);
		string bundlePath = Common.GetAssetsPath("audio/" + fileName + ".assetbundle");
		// The request is kept here too, since the shared field may meanwhile hold another load's.
		WWW load = www = new WWW(bundlePath);

		yield return load;

		Util.WriteDownLoadedFile(load.url, load.bytes);
		AssetBundle asset = load.assetBundle;

		AudioClip clip = asset.LoadAsset<AudioClip>(fileName);
		cb(clip);
		// false keeps the clip just loaded alive while freeing the bundle itself.
		asset.Unload(false);
		load.Dispose();
		loadingList.Remove(fileName);
	}
	#endregion

	public void StopBG()
	{
		// Expects the camera to already carry an AudioSource, as after PlayBg has run.
		AudioSource AS = Camera.main.gameObject.GetComponent<AudioSource>();
		AS.Stop();
		Debug.Log("Stop background music");

	}

	public void PlayRoom(string key, int sex = 0, int pos = 0)
	{
		if (!playSoundEffect)
			return;
		AudioSource source;
		// Any sex below 2 (0 or 1) uses the man pool; 2 and above use woman.
		if (sex < 2)
		{
			source = CreateAudio(man.GetClip(key, pos), Camera.main.transform);
		}
		else
		{
			source = CreateAudio(woman.GetClip(key, pos), Camera.main.transform);
		}

		// CreateAudio returns null when GetClip found no clip.
		if (source != null)
		{
			source.Play();
			TimerManager.ins.AddTimer(this, "", source.clip.length, RecycleAudio, source);
		}
	}

	public void PlayRoom(int key, int sex = 0, int pos = 0)
	{
		if (!playSoundEffect)
			return;
		AudioSource source;
		AudioClip clip;
		if (sex < 2)
		{
			clip = man.GetClip(key, pos);
		}
		else
		{
			clip = woman.GetClip(key, pos);
		}

		if (clip == null)
			return;

		source = CreateAudio(clip, Camera.main.transform);

		if (source != null)
		{
			source.Play();
			source.volume = effectVolume;
			TimerManager.ins.AddTimer(this, "", source.clip.length, RecycleAudio, source);
		}
	}

	public void PlayCommon(string key)
	{
		if (!playSoundEffect)
			return;
		// Unlike Play, no MAX_SAME_AUDIO check or count is kept here.
		AudioSource source = CreateAudio(key, Camera.main.transform);

		if (source != null)
		{
			source.volume = effectVolume;
			source.Play();
			TimerManager.ins.AddTimer(this, "", source.clip.length, RecycleAudio, source);
		}
	}

	/// <summary>
	/// val true means music on: the mute key is deleted and the camera source enabled; false writes
	/// the key and disables it. With no camera source, the saved preference is left unchanged.
	/// </summary>
	public void SetSoundBGMute(bool val)
	{
		AudioSource AS = Camera.main.gameObject.GetComponent<AudioSource>();
		if (AS == null)
		{
			return;
		}

		if (val)
		{
			if (PlayerPrefs.HasKey(SoundBGMute))
			{
				PlayerPrefs.DeleteKey(SoundBGMute);
			}
			AS.enabled = true;
		}
		else
		{
			if (!PlayerPrefs.HasKey(SoundBGMute))
			{
				PlayerPrefs.SetString(SoundBGMute, "true");
			}
			AS.enabled = false;
		}
	}

	public void SetSoundEffectVal(bool val)
	{
		playSoundEffect = val;
		if (playSoundEffect)
		{
			if (!PlayerPrefs.HasKey(SoundEffect))
			{
				PlayerPrefs.SetString(SoundEffect, "true");
			}
		}
		else
		{
			if (PlayerPrefs.HasKey(SoundEffect))
			{
				PlayerPrefs.DeleteKey(SoundEffect);
			}
		}
	}

	public AudioSource Play(string path)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		// Each short overload repeats the flag check and forwards with pitch 1 and autoplay on.
		return Play(path, Camera.main.gameObject.transform, 1f, 1f, false, true);
	}

	public AudioSource Play(string path, Transform emitter, bool loop)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		return Play(path, emitter, 1f, 1f, loop, true);
	}

	public AudioSource Play(string path, Transform trans, float volume, bool loop)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		return Play(path, trans, volume, 1f, loop, true);
	}

	/// <summary>
	/// Only autoplayed non-looping sources are counted and recycled; looping ones go to audioList
	/// until Clear, and a non-autoplay one-shot is left to the caller.
	/// </summary>
	public AudioSource Play(string clip, Transform emitter, float volume, float pitch, bool loop, bool isAutoPlay = true)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		string key = "Audio:" + clip;
		AudioSource AS;

		if (audioCount.ContainsKey(key))
		{
			List<AudioSource> counts = audioCount[key];
			if (counts.Count >= MAX_SAME_AUDIO)
			{
				return null;
			}
		}
		// Example: with three "Audio:sys/end" sources counted, a fourth call has already returned
		// null above; otherwise this reuses or builds the source.
		AS = CreateAudio(clip, emitter);
		AS.volume = effectVolume;
		AS.pitch = pitch;
		AS.loop = loop;

		if (isAutoPlay)
		{
			AS.Play();
			// A clip that was not found leaves clip null; the object is destroyed rather than
			// pooled.
			if (AS.clip == null)
			{
				GameObject.Destroy(AS.gameObject);
				return null;
			}
			if (!loop)
			{
				TimerManager.ins.AddTimer(this, "", AS.clip.length, RecycleAudio, AS);
				// Equals the key checked above, since CreateAudio names new objects "Audio:" plus
				// the clip.
				key = AS.gameObject.name;
				if (!audioCount.ContainsKey(key))
				{
					audioCount[key] = new List<AudioSource>();
				}
				audioCount[key].Add(AS);
			}
		}

		if (loop)
		{
			audioList.Add(AS);
		}


		return AS;
	}
	/// <summary>
	/// Destroys looping sources, empties pool and counts via ClearAudioPool, and replaces both
	/// LocalAudioPools after clearing them.
	/// </summary>
	public void Clear()
	{
		if (audioList != null)
		{
			for (int i = audioList.Count - 1; i >= 0; --i)
			{
				if (audioList[i] != null)
				{
					GameObject.Destroy(audioList[i].gameObject);
				}
			}
			audioList.Clear();
		}
		attackAudioList.Clear();
		ClearAudioPool();
		if (man != null)
			man.Clear();
		if (woman != null)
			woman.Clear();
		man = new LocalAudioPool(0);
		woman = new LocalAudioPool(1);
	}

	public AudioSource PlayLogin(string path)
	{
		// Gated by the saved preference; Play below also checks playSoundEffect, so both must
		// allow it.
		if (!PlayerPrefs.HasKey(SoundEffect))
		{
			return null;
		}
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
			return null;
		return Play(path, go.transform, false);
	}

	/// <summary>
	/// Loads like PlayBG but plays looping on loadScene without touching bgMuiscName, so BgVolume
	/// changes do not reach it; the mute key is checked only when the clip arrives.
	/// </summary>
	public void PlayLoginBG(string fileName)
	{
		CoroutineManager.ins.StartLoader(Loads(fileName, PlayLoginBg));
	}

	private void PlayLoginBg(AudioClip clip)
	{
		if (PlayerPrefs.HasKey(SoundBGMute))
		{
			return;
		}
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
			return;
		AudioSource AS = go.GetComponent<AudioSource>();
		if (AS == null)
		{
			AS = go.AddComponent<AudioSource>();
		}
		if (AS == null)
			return;
		AS.clip = clip;
		AS.volume = BgVolume;
		AS.loop = true;
		AS.Play();

	}

	public void StopLoginBG()
	{
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
			return;
		AudioSource AS = go.GetComponent<AudioSource>();
		if (AS == null)
			return;
		AS.Stop();

	}



	public void PlayVoice(string path)
	{
		if (!playSoundEffect)
		{
			return;
		}
		// Going through Play makes voices capped and pooled like effects; the GameObject is kept
		// so ClearVoice can destroy it early.
		AudioSource source = Play(path, Camera.main.gameObject.transform, 1f, 1f, false, true);
		if (source != null)
		{
			// Play already started the source and scheduled its recycling.
			voiceList.Add(source.gameObject);
		}

	}

	/// <summary>
	/// Uses its own unpooled object, destroyed after the clip length, with callBack fired by a
	/// timer of the same length; it is neither capped nor kept in voiceList.
	/// </summary>
	public void PlayPlayerVoice(AudioClip clip, Action callBack)
	{
		if (!playSoundEffect || clip == null)
		{
			return;
		}

		GameObject gb = new GameObject("voice");
		gb.transform.position = Vector3.zero;
		gb.transform.SetParent(Camera.main.gameObject.transform);
		AudioSource source = gb.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = effectVolume;
		source.Play();
		GameObject.Destroy(source.gameObject, source.clip.length);
		TimerManager.ins.AddTimer(this, "playerVoice", source.clip.length, callBack);

	}

	public void StopLoginPlayerVoice()
	{

	}

	public void ClearVoice()
	{
		int len = voiceList.Count;
		for (int i = 0; i < len; ++i)
		{
			if (voiceList[i] != null)
			{
				GameObject.Destroy(voiceList[i]);
			}
		}
		voiceList.Clear();
	}



	/// <summary>
	/// Always returns a source, but its clip is null when neither allCommonAudio nor Resources
	/// "audio/" plus clip has it. A reused source keeps its old parent and position; emitter only
	/// places new objects.
	/// </summary>
	public AudioSource CreateAudio(string clip, Transform emitter)
	{
		AudioSource AS = null;
		AudioClip ac;
		string key = "Audio:" + clip;
		if (audioPool.ContainsKey(key) && audioPool[key].Count > 0)
		{
			AS = audioPool[key].Dequeue();
			// A queued source may have been destroyed meanwhile, by ClearVoice or with its parent;
			// Unity's null test then fails and a fresh object is built below.
			if (AS != null)
			{
				AS.gameObject.SetActive(true);
			}
		}
		if (AS == null)
		{
			GameObject go = new GameObject(key);
			go.transform.position = emitter.position;
			go.transform.SetParent(emitter);
			AS = go.AddComponent<AudioSource>();
		}

		if (allCommonAudio.ContainsKey(clip))
		{
			ac = allCommonAudio[clip];
		}
		else
		{
			ac = Resources.Load<AudioClip>("audio/" + clip);
		}

		AS.clip = ac;
		return AS;
	}

	public AudioSource CreateAudio(AudioClip clip, Transform emitter)
	{
		// Returns null for a null clip; the pool key uses clip.name, so it shares queues with
		// CreateAudio(string) for the same text.
		if (clip == null)
			return null;
		AudioSource AS = null;
		string key = "Audio:" + clip.name;
		if (audioPool.ContainsKey(key) && audioPool[key].Count > 0)
		{
			AS = audioPool[key].Dequeue();
			if (AS != null)
			{
				AS.gameObject.SetActive(true);
			}
		}
		if (AS == null)
		{
			GameObject go = new GameObject(key);
			go.transform.position = emitter.position;
			go.transform.SetParent(emitter);
			AS = go.AddComponent<AudioSource>();
		}

		AS.clip = clip;
		return AS;
	}

	/// <summary>
	/// Timer callback. A live source is deactivated, queued under its GameObject name and
	/// uncounted. A destroyed one cannot be found by name, so every count list is swept of
	/// destroyed entries instead, keeping dead sources from holding MAX_SAME_AUDIO slots.
	/// </summary>
	public void RecycleAudio(object obj)
	{
		AudioSource AS = obj as AudioSource;

		if (AS != null && AS.gameObject != null)
		{
			AS.gameObject.SetActive(false);
			if (!audioPool.ContainsKey(AS.gameObject.name))
				audioPool[AS.gameObject.name] = new Queue<AudioSource>();
			audioPool[AS.gameObject.name].Enqueue(AS);
			if (audioCount.ContainsKey(AS.gameObject.name))
			{
				audioCount[AS.gameObject.name].Remove(AS);
			}
		}
		else
		{
			foreach (List<AudioSource> counts in audioCount.Values)
			{
				for (int i = counts.Count - 1; i >= 0; --i)
				{
					if (counts[i] == null || counts[i].gameObject == null)
					{
						counts.RemoveAt(i);
					}
				}
			}
		}



	}

	/// <summary>
	/// Destroys every pooled object at once and empties pool and counts; the pool is static, so
	/// this reaches every instance.
	/// </summary>
	public void ClearAudioPool()
	{
		foreach (Queue<AudioSource> aqueue in audioPool.Values)
		{
			foreach (AudioSource aas in aqueue)
			{
				if (aas != null && aas.gameObject != null)
				{
					GameObject.DestroyImmediate(aas.gameObject, true);
				}
				GameObject.DestroyObject(aas);
			}
			aqueue.Clear();
		}
		audioPool.Clear();
		foreach (List<AudioSource> counts in audioCount.Values)
		{
			counts.Clear();
		}
		audioCount.Clear();
	}

	/// <summary>
	/// PlayRoom picks man for sex below 2; SetLocalAudio fills both and Clear replaces both.
	/// </summary>
	LocalAudioPool man = new LocalAudioPool(0);
	LocalAudioPool woman = new LocalAudioPool(1);

	public void SetLocalAudio(AssetBundle ab)
	{
		AudioClip[] clips = ab.LoadAllAssets<AudioClip>();
		List<AudioClip> man = new List<AudioClip>();
		List<AudioClip> woman = new List<AudioClip>();
		// A plain case-sensitive substring test: "hu_woman" goes to woman, while "Woman_hu" or
		// "hu" go to man.
		Regex RName = new Regex("woman");
		for (int i = 0; i < clips.Length; ++i)
		{
			if (RName.IsMatch(clips[i].name))
			{
				woman.Add(clips[i]);
			}
			else
			{
				man.Add(clips[i]);
			}
		}

		this.man.AnalyzeAudio(man.ToArray());
		this.woman.AnalyzeAudio(woman.ToArray());

	}

	public void SetLoadCommonAudio(AssetBundle ab)
	{
		AudioClip[] clips = ab.LoadAllAssets<AudioClip>();
		for (int i = 0; i < clips.Length; ++i)
		{
			// A later bundle overwrites same-named clips from an earlier one.
			allCommonAudio[clips[i].name] = clips[i];
		}
	}
}

/// <summary>
/// Values are clip names or paths that CreateAudio(string) looks up by name in allCommonAudio, then
/// under Resources "audio/".
/// </summary>
public class AudioResConst
{
	/// <summary>
	/// 调倒具
	/// </summary>
	public const string DIAO_DAO_JU = "diaoDaoJu";
	/// <summary>
	/// 音效文件夹
	/// </summary>
	public const string SYSTEM = "sys/";
	public const string SUCCESS_KO = "sys/end";
	public static string[] WAN_AUDIO = new string[] { "1wan", "2wan", "3wan", "4wan", "4wan", "5wan", "6wan", "7wan", "8wan", "9wan" };
	public static string[] TONG_AUDIO = new string[] { "1tong", "2tong", "3tong", "4tong", "4tong", "5tong", "6tong", "7tong", "8tong", "9tong" };
	public static string[] TIAO_AUDIO = new string[] { "1tiao", "2tiao", "3tiao", "4tiao", "4tiao", "5tiao", "6tiao", "7tiao", "8tiao", "9tiao" };
	// 登录背景音乐
	public const string LOGIN_BG = "loginBGM";
	public const string VOICE = "voice/";
	public const string PENG = "peng";
	public const string HU = "hu";
	public const string ZIMO = "zimo";
	public const string GANG = "gang";
	public const string TOUZI = "touzi";
	public const string FA_PAI = "fapai";
	public const string HUAN_SAN_ZHANG = "105_huansanzhang";
	public const string GUA_FENG = "106_guafeng";
	public const string XIA_YU = "107_xiayu";
	public const string OUT_CARD = "108_outcard";
	public const string XI_PAI = "109_xipai";
	public const string QIAO_ZHUO_Zi = "350_desk";
	public const string LOBBY_BG = "101_lobby_bg";
	public const string ROOM_BG = "102_room_bg";
	public const string BG_MUSIC_3 = "120_bgmusic";
	public const string BG_MUSIC_4 = "121_bgmusic";
	public const string SCREEN_SHOT = "103_screenshot";
	public const string ADD_CARD = "111_addcard";
	public const string ZAN = "zan";
	public const string GOUYING = "gouying";
	public const string ZHONGZHI = "zhongzhi";
}
