/*
 * xUnit tests that run the game framework's helpers against known inputs and outputs. They cover
 * protobuf, file, XML, gzip and XOR round trips; file and log utilities; date conversion and
 * formatting; rich-text colours and small parsers; the JSON helpers in the game logic; the EC
 * event bus; and Loger's console output. JsonProbe is the plain object shared by the XML and JSON
 * round trips. Tests that depend on engine state call EngineHost.Reset first. The protobuf checks
 * read SocketMgr.lobby before any NetUtil call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using protobean;
using UnityEngine;
using Xunit;

/// <summary>
/// Only public fields, so every serializer under test sees the same number, string and list.
/// </summary>
[Serializable]
public class JsonProbe
{
    public int id;
    public string nick;
    public List<int> cards;
}

public class FrameworkDataTests
{
    [Fact]
    public void Serialisation_Protobuf_Files_Xml_GZip_AndXor_RoundTrip()
    {
        SocketMgr lobby = SocketMgr.lobby; // the sockets put the serializer on NetUtil, as the game's first connect does
        var msg = new ProCtsChatStr { ChatStr = "你好 hello" };
        byte[] bytes = NetUtil.SerializeProtobuf(msg);
        Assert.Equal(msg.ChatStr, NetUtil.DeSerializeProtobuf<ProCtsChatStr>(bytes).ChatStr);

        // The sub folder does not exist yet, so SerializeHelper.SerializeProtobuf has to create it
        // for this test to pass.
        string file = Path.Combine(Directory.CreateTempSubdirectory("serialize").FullName, "sub/chat.bytes");
        Assert.True(SerializeHelper.SerializeProtobuf(file, msg));
        Assert.Equal(msg.ChatStr, SerializeHelper.DeSerializeProtobuf<ProCtsChatStr>(file).ChatStr);
        // The file must hold exactly the bytes NetUtil produced, so both paths write one format.
        Assert.Equal(bytes, SerializeHelper.ReadFile(file));
        // A missing file gives null rather than an exception.
        Assert.Null(SerializeHelper.ReadFile(file + ".missing"));

        // The nick holds characters that XML must escape, so the round trip also checks escaping.
        var probe = new JsonProbe { id = 7, nick = "<a&b>", cards = new List<int> { 17, 33 } };
        JsonProbe back = SerializeHelper.xml2obj<JsonProbe>(SerializeHelper.obj2xml(probe));
        Assert.Equal("<a&b>", back.nick);
        Assert.Equal(probe.cards, back.cards);
        // A DOCTYPE that declares an entity must be refused. ThrowsAny also accepts subclasses of
        // InvalidOperationException.
        Assert.ThrowsAny<InvalidOperationException>(() => SerializeHelper.xml2obj<JsonProbe>("<!DOCTYPE x [<!ENTITY e \"x\">]><JsonProbe/>"));

        // Two gzip members back to back: a single read stops at the end of the first.
        byte[] data = new byte[20000];
        new System.Random(3).NextBytes(data);
        // Two members: the first 1000 bytes and the other 19000. uncomp, given the total of 20000,
        // must return both concatenated.
        byte[] packed = NetUtil.comp(data[..1000]).Concat(NetUtil.comp(data[1000..])).ToArray();
        Assert.Equal(data, NetUtil.uncomp(packed, data.Length));
        // With 0 as the length, uncomp must still return all 20000 bytes of a single member.
        Assert.Equal(data, NetUtil.uncomp(NetUtil.comp(data), 0));

        byte[] plain = Encoding.UTF8.GetBytes("abcdef");
        // The clone keeps plain unchanged for the final comparison, whether or not encryption
        // works in place.
        byte[] secret = NetUtil.encryption((byte[])plain.Clone());
        Assert.Equal(new byte[] { 0x60, 0x60, 0x60, 0x60, 0x60, 0x67 }, secret);
        Assert.Equal(plain, NetUtil.decryption(secret));
    }

    [Fact]
    public void FileUtilities_ReadWriteDelete_UnzipFirstEntry_Xor_Md5_Log_Unicode()
    {
        EngineHost.Reset();
        string dir = Directory.CreateTempSubdirectory("util").FullName;
        string text = Path.Combine(dir, "a.txt");
        // Writing "short" over a longer text checks that the file is truncated; no tail of the
        // first text may remain.
        Util.WriteFile(text, "a longer first text");
        Util.WriteFile(text, Encoding.UTF8.GetBytes("short"));
        Assert.Equal("short", Util.ReadFile(text));
        Assert.Equal(Encoding.UTF8.GetBytes("short"), Util.ReadFileData(text));
        Util.DeleteFile(text);
        // After deletion, ReadFile gives an empty string and ReadFileData gives null.
        Assert.Equal("", Util.ReadFile(text));
        Assert.Null(Util.ReadFileData(text));

        MemoryStream zip = new MemoryStream();
        using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        {
            foreach (string name in new[] { "first", "second" })
                using (StreamWriter w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(name + " entry");
        }
        // Only the first entry's contents come back; the second entry is ignored.
        Assert.Equal("first entry", Encoding.UTF8.GetString(Util.UnZipData(zip.ToArray())));

        byte[] key = { 1, 2, 3 };
        byte[] xored = Util.Encrypt(Encoding.UTF8.GetBytes("abcd"), key);
        // Worked: 'a' 0x61 XOR 1 is 0x60, 'b' 0x62 XOR 2 and 'c' 0x63 XOR 3 are also 0x60, and 'd'
        // 0x64 XOR 1 is 0x65. The three-byte key repeats from its start.
        Assert.Equal(new byte[] { 0x60, 0x60, 0x60, 0x65 }, xored);
        Assert.Equal("abcd", Encoding.UTF8.GetString(Util.Decrypt(xored, key)));
        // The standard MD5 of "abc", expected as uppercase hex.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Util.MD5("abc"));

        Util.fileVersion["ui/a.assetbundle"] = 3;
        // A path listed in fileVersion counts as new until AddNewFilePath records it. Its version
        // stays 3 afterwards.
        Assert.True(Util.IsNewVersion("ui/a.assetbundle"));
        Util.AddNewFilePath("ui/a.assetbundle");
        Assert.False(Util.IsNewVersion("ui/a.assetbundle"));
        Assert.Equal(3, Util.GetPathVersion("ui/a.assetbundle"));

        string log = Application.persistentDataPath + "/GameLogFile.log";
        // AddLog2File appends, so the file is removed first. Two calls give "one;two;" with
        // nothing added between them.
        File.Delete(log);
        Util.AddLog2File("one;");
        Util.AddLog2File("two;");
        Assert.Equal("one;two;", File.ReadAllText(log));

        Assert.Equal("\\u4F60\\u0041", Util.StringToUnicode("你A"));
        Assert.Equal("你A", Util.UnicodeToString(Util.StringToUnicode("你A")));
        Assert.Equal("你A", Util.unicodetogb(Util.StringToUnicode("你A")));
    }

    [Fact]
    public void Dates_ConvertAndFormat()
    {
        // End of the given day, in seconds since 1970, as the string form gives it.
        Assert.Equal(1483228799, DateUtil.GetDateTimeYMDHMS(2016, 12, 31));
        // The numeric and string forms must agree, here on a leap day.
        Assert.Equal(DateUtil.GetDateTimeYMDHMS("2020-02-29 23:59:59"), DateUtil.GetDateTimeYMDHMS(2020, 2, 29));

        int stamp = DateUtil.ConvertDateTimeInt(new DateTime(2020, 3, 5, 7, 8, 0));
        // Month and day have no leading zero; hours and minutes are padded to two digits.
        Assert.Equal("3/5 07:08", DateUtil.GetTimeMDHM(stamp));
        Assert.Equal("2020年3月5日07:08", DateUtil.GetTimeYMD(stamp));
        Assert.Equal("3.5", DateUtil.GetTimeMD(stamp));
        Assert.Equal(new DateTime(2020, 3, 5, 7, 8, 0), DateUtil.GetTime(stamp));
        // 90061 is 86400 + 3600 + 60 + 1 seconds, one of each unit.
        Assert.Equal("1天1时1分1秒", DateUtil.formatActivities(90061));
        // 3700 seconds is 1 h 1 min 40 s. formatOneCount shows only the hour and FormatThreeCount
        // hours and minutes, so the 40 seconds show in neither.
        Assert.Equal("1时", DateUtil.formatOneCount(3700));
        Assert.Equal("1时1分", DateUtil.FormatThreeCount(3700));

        // On a device east of UTC the stamps still count from 1970-01-01 UTC.
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        // .NET caches the local zone, so the cache is cleared for the TZ change to take effect.
        TimeZoneInfo.ClearCachedData();
        try
        {
            // Shanghai is UTC+8, so the stamp is 8 × 3600 = 28800 seconds earlier than under UTC:
            // 1483228799 − 28800 = 1483199999.
            Assert.Equal(1483199999, DateUtil.GetDateTimeYMDHMS(2016, 12, 31));
            Assert.Equal(1483199999, DateUtil.GetDateTimeYMDHMS("2016-12-31 23:59:59"));
            // The local clock, read in seconds, may lag the UTC clock by at most 2 s but never
            // lead it.
            Assert.InRange(DateUtil.DateTimeTotalSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 0);
        }
        finally
        {
            // The original zone is restored even on failure, so later tests see the host's zone.
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void RichTextColours_NetMode_IndexLists_Imei_AndScreenFit()
    {
        EngineHost.Reset();
        Assert.Equal("<color='#FF0000'>5</color>", TextUtil.GetColorStr("5", "#FF0000"));
        Assert.Equal("<color='#00FF84'><size=20>ok</size></color>", TextUtil.getColorText("ok", "#00FF84", 20));
        Assert.Equal(TextUtil.GetColorStr("x", TextUtil.GetQualityColor16(TextUtil.QualityColorType.GREEN)), TextUtil.GetQualityColorText("x", 2));
        Assert.Equal(TextUtil.GetQualityColor16(TextUtil.QualityColorType.WHITE), TextUtil.GetQualityColor16(99));

        Assert.Equal(Common.NETMODE_ETHERNET, Common.GetNetMode());
        // An empty slot between commas reads as 0.
        Assert.Equal(new List<int> { 1, 0, 3 }, Common.GetIexArr("[1,,3]"));
        long imei = long.Parse(Common.GetRandomImei());
        Assert.InRange(imei, 460031234510000L, 460031234599999L);
        // FIX_AUTO gives one factor on both axes. FIX_EXACT gives one per axis: at 640x720 the
        // width scales by 2 and the height by 1.
        Assert.Equal(new Vector3(2, 2, 1), NetUtil.FixSize(new Vector2(640, 360), NetUtil.FIX_SIZE.FIX_AUTO));
        Assert.Equal(new Vector3(2, 1, 1), NetUtil.FixSize(new Vector2(640, 720), NetUtil.FIX_SIZE.FIX_EXACT));
    }

    [Fact]
    public void JsonHelperAndTinyJson_RoundTripAnObject()
    {
        // The helpers are reached by reflection through Player.Logic. Invoke with null calls
        // static methods, and the generic Decode needs MakeGenericMethod.
        Type helper = Player.Logic("JsonHelper");
        var probe = new JsonProbe { id = 3, nick = "ann", cards = new List<int> { 1, 2 } };
        string json = (string)helper.GetMethod("Encode").Invoke(null, new object[] { probe });
        var back = (JsonProbe)helper.GetMethod("Decode").MakeGenericMethod(typeof(JsonProbe)).Invoke(null, new object[] { json });
        Assert.Equal("ann", back.nick);
        Assert.Equal(new List<int> { 1, 2 }, back.cards);

        Type tiny = Player.Logic("Tiny.Json");
        string tjson = (string)tiny.GetMethod("Encode").Invoke(null, new object[] { probe, false });
        var tback = (JsonProbe)tiny.GetMethod("Decode").MakeGenericMethod(typeof(JsonProbe)).Invoke(null, new object[] { tjson });
        Assert.Equal(3, tback.id);
        Assert.Equal(new List<int> { 1, 2 }, tback.cards);
    }

    [Fact]
    public void EventBus_ListenersWithAndWithoutArgument_CallBack()
    {
        // A fresh GUID name keeps this test clear of any other listeners on the bus.
        string msg = "framework-test-" + Guid.NewGuid();
        var seen = new List<string>();
        Action<object> withArg = o => seen.Add("arg:" + o);
        Action noArg = () => seen.Add("none");
        EC.AddListener(msg, withArg);
        EC.AddListener(msg, withArg); // kept once
        EC.AddListener(msg, noArg);
        EC.dispatch(msg, 5);
        EC.dispatch(msg);
        // Each dispatch reaches only the listeners of its own shape: with an argument, only
        // withArg, which runs once; without one, only noArg.
        Assert.Equal(new[] { "arg:5", "none" }, seen);

        EC.RemoveListener(msg, withArg);
        EC.dispatch(msg, 6);
        EC.RemoveListener(msg);
        EC.dispatch(msg);
        // After withArg is removed, dispatching 6 adds nothing. RemoveListener(msg) then drops
        // noArg, so the count stays 2.
        Assert.Equal(2, seen.Count);

        // Without a callback registered, call gives null. Once one is added, 4 comes back doubled
        // as 8.
        Assert.Null(EC.call(msg, 1));
        EC.AddCallBack(msg, p => (int)p * 2);
        Assert.Equal(8, EC.call(msg, 4));
    }

    [Fact]
    public void Loger_WritesLogWarnAndErrorToTheConsole()
    {
        EngineHost.Reset();
        EngineHost.Frame();
        var seen = new List<string>();
        // The hook keeps only lines containing the probe text and cuts everything up to "=> ", so
        // any prefix Loger adds is ignored.
        Application.LogCallback hook = (text, stack, type) => { if (text.Contains("loger-probe")) seen.Add(type + ":" + text.Substring(text.IndexOf("=> ") + 3)); };
        Application.logMessageReceived += hook;
        try
        {
            Loger.Log("loger-probe 1");
            Loger.Warn("loger-probe 2");
            Loger.LogError("loger-probe 3");
            Loger.Log("loger-probe", 4, 'x');
        }
        finally { Application.logMessageReceived -= hook; }
        // Several arguments are joined with underscores, so (probe, 4, 'x') logs
        // "loger-probe_4_x".
        Assert.Equal(new[] { "Log:loger-probe 1", "Warning:loger-probe 2", "Error:loger-probe 3", "Log:loger-probe_4_x" }, seen);
    }
}
