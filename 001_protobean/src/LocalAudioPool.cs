/*
 * Sorts a set of audio clips by name into tile sounds, action sounds and other named sounds, then
 * hands them out in rotation. AnalyzeAudio clears the pool and refills it. GetClip then picks from
 * it by tile code or by action name, and GetNextInList cycles through the clips of each list. The
 * man or woman type set in the constructor affects only how the keys for other sounds are built.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class LocalAudioPool
{
	/// <summary>
	/// The prefix stripped from "other" clip names: "man", or "woman" for a pool of type 1.
	/// </summary>
	string TYPE = "man";
	private Dictionary<int, List<AudioClip>> wanAudio = new Dictionary<int, List<AudioClip>>();
	private Dictionary<int, List<AudioClip>> tongAudio = new Dictionary<int, List<AudioClip>>();
	private Dictionary<int, List<AudioClip>> tiaoAudio = new Dictionary<int, List<AudioClip>>();
	public List<AudioClip> hu = new List<AudioClip> ();
	public List<AudioClip> peng = new List<AudioClip> ();
	public List<AudioClip> gang = new List<AudioClip> ();
	public List<AudioClip> zimo = new List<AudioClip> ();
	public Dictionary<string, AudioClip> other = new Dictionary<string, AudioClip> ();
	/// <summary>
	/// Holds the rotation index for each list, keyed by the list instance itself; Clear empties it
	/// so rotation restarts from the first clip.
	/// </summary>
	private Dictionary<List<AudioClip>, int> pos = new Dictionary<List<AudioClip>, int> ();
	public LocalAudioPool(int type){
		if(type == 1) {
			TYPE = "woman";
		}
	}

	/// <summary>
	/// Only hu, peng, gang and zimo are handled; any other name returns null.
	/// </summary>
	public AudioClip GetClip(string soundName, int pos = 0){
		AudioClip clip = null;
		switch (soundName) {
		case "hu":
			clip = GetNextInList (hu);
			break;
		case "peng":
			clip = GetNextInList (peng);
			break;
		case "gang":
			clip = GetNextInList (gang);
			break;
		case "zimo":
			clip = GetNextInList (zimo);
			break;
		}

		return clip;
	}

	/// <summary>
	/// 通过牌号得到一个随机的音频clip数据.
	/// </summary>
	public AudioClip GetClip(int key, int pos = 0) {
		// The high hex digit picks the suit map and the low digit the entry. For example, key 0x13
		// reads wanAudio[3] and 0x25 reads tongAudio[5]. Keys outside 0x10 to 0x3F, or keys with
		// no clips, give null.
		if (key >= 0x10 && key < 0x20) {
			//万
			if(wanAudio.ContainsKey(key - 0x10)) return GetNextInList (wanAudio [key - 0x10]);
			return null;
		} else if (key >= 0x20 && key < 0x30) {
			if(tongAudio.ContainsKey(key - 0x20))return GetNextInList (tongAudio [key - 0x20]);
			return null;
		} else if (key >= 0x30 && key < 0x40) {
			if(tiaoAudio.ContainsKey(key - 0x30))return GetNextInList (tiaoAudio [key - 0x30]);
			return null;
		}
		return null;
	}

	public void Clear() {
		wanAudio.Clear ();
		tongAudio.Clear ();
		tiaoAudio.Clear ();
		other.Clear ();
		peng.Clear ();
		hu.Clear ();
		gang.Clear ();
		zimo.Clear ();
		pos.Clear ();
	}

	public void AnalyzeAudio(AudioClip[] ac) {
		Clear ();
		var regwan = new Regex("wan");
		var regtong = new Regex("tong");
		var regtiao = new Regex("tiao");
		var reghu = new Regex("_hu");
		var regpeng = new Regex("peng");
		var reggang = new Regex("gang");
		var regzimo = new Regex("zimo");
		string[] fileNames;
		string str = "";

		// Checks run in the order wan, tong, tiao, then _hu, peng, gang, zimo, each matched as a
		// substring anywhere in the name, so the first match decides the list.
		for(int i=0; i<ac.Length; i++){
			var clip = ac[i];
			var fileName = clip.name;
			if(regwan.IsMatch(fileName)){
				// The index is the first character after the first underscore, so wan_5 gives 5
				// and wan_12 gives 1. A name with no underscore, or without a digit there, throws.
				fileNames = fileName.Split(new char[]{'_'});
				str = fileNames[1];
				char[] sn = str.ToCharArray();
				int index = Int32.Parse(sn[0].ToString());
				if(!wanAudio.ContainsKey(index)){
					wanAudio[index] = new List<AudioClip>();
				}
				wanAudio[index].Add(clip);
			}else if(regtong.IsMatch(fileName)){
				fileNames = fileName.Split(new char[]{'_'});
				str = fileNames[1];
				char[] sn = str.ToCharArray();
				int index = Int32.Parse(sn[0].ToString());
				if(!tongAudio.ContainsKey(index)){
					tongAudio[index] = new List<AudioClip>();
				}
				tongAudio[index].Add(clip);
			}else if(regtiao.IsMatch(fileName)){
				fileNames = fileName.Split(new char[]{'_'});
				str = fileNames[1];
				char[] sn = str.ToCharArray();
				int index = Int32.Parse(sn[0].ToString());
				if(!tiaoAudio.ContainsKey(index)){
					tiaoAudio[index] = new List<AudioClip>();
				}
				tiaoAudio[index].Add(clip);
			}else{
				if(reghu.IsMatch(fileName)){
					hu.Add(clip);
				}else if(regpeng.IsMatch(fileName)){
					peng.Add(clip);
				}else if(reggang.IsMatch(fileName)){
					gang.Add(clip);
				}else if(regzimo.IsMatch(fileName)){
					zimo.Add(clip);
				}else{
					// Every occurrence of the type prefix plus underscore is removed, so man_start
					// becomes start; a later clip with the same key replaces the earlier one.
					string key = Regex.Replace(fileName, TYPE+"_", "");
					other[key] = clip;
				}
			}
		}
	}

	/// <summary>
	/// Steps through the list in order and wraps, e.g. with three clips successive calls return 0,
	/// 1, 2, 0; a single-clip list always returns that clip, and an empty one null.
	/// </summary>
	private AudioClip GetNextInList(List<AudioClip> au){
		if (au != null && au.Count > 0) {
			if (au.Count > 1) {
				if (!pos.ContainsKey (au)) {
					pos [au] = 0;
					return au [pos [au]];
				} else {
					pos[au]++;
					if(!(pos[au] < au.Count) ) {
						pos[au] = 0;
					}
					return au[ pos[au] ];
				}
			} else
				return au [0];
		}
		else
			return null;
	}
}
