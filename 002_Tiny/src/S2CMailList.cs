/*
 * One mail or message record; addtion stays as raw LitJson JsonData, so any JSON shape is kept
 * without parsing.
 */
using System;
using LitJson;

[Serializable]
public class S2CMailList 
{
	public string mid;
	public string suid;
	public string ruid;
	public string mtitle;
	public string mtext;
	public int mstatus;//消息状态 0发送者未读，1发送者已读，2接收者未读，3接收者已读；发送者已删为-1
	public string mtype;//消息类别 "system","system-reward","system-repair","system-warn","buy","sell","admin","user","pay","reward","detail"
	public string mdatetime;
	public JsonData addtion;
}
