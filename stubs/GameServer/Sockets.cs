// Stands in for the game's lobby ("IM") socket server and the transport of its room socket server: TCP frames,
// big-endian int32 length (bytes after it) + int16 cmdId + byte appID + byte versionID + byte checkCode + protobuf
// body. The lobby ids are packet.MSG_ID, the room ids ROOM_MSG_ID. Also the control path's "send any message".
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using LitJson;
using ProtoBuf;
using ProtoBuf.Meta;
using packet;
using protobean;

namespace GameServer
{
    /// <summary>The reply to CLIENT_OnlineNum; the game never reads it, so it has no class of its own.</summary>
    [ProtoContract]
    public class S2COnlineNumReply : IExtensible
    {
        [ProtoMember(1, IsRequired = true)] public int num { get; set; }
        IExtension ext;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref ext, createIfMissing); }
    }

    class Conn
    {
        readonly GameServerHost host;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly object writeLock = new object();
        public readonly bool IsRoom;
        public int Uid;
        public Room Room;
        public volatile bool Closed;

        public Conn(GameServerHost host, TcpClient client, bool room)
        {
            this.host = host;
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
            IsRoom = room;
            lock (host.Gate) host.conns.Add(this);
        }

        public void ReadLoop()
        {
            try
            {
                byte[] len = new byte[4];
                while (ReadFully(len))
                {
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32BigEndian(len)];
                    if (frame.Length < 5 || !ReadFully(frame)) break;
                    int cmd = BinaryPrimitives.ReadInt16BigEndian(frame);
                    byte[] body = new byte[frame.Length - 5];
                    Array.Copy(frame, 5, body, 0, body.Length);
                    lock (host.Gate)
                    {
                        try
                        {
                            if (IsRoom) host.OnRoomFrame(this, cmd, body);
                            else host.OnLobbyFrame(this, cmd, body);
                        }
                        catch (Exception e) { Console.Error.WriteLine("GameServer " + (IsRoom ? "room" : "lobby") + " msg " + cmd + ": " + e); }
                    }
                }
            }
            catch (Exception) { }
            Close();
            lock (host.Gate) host.OnClosed(this);
        }

        bool ReadFully(byte[] buf)
        {
            int read = 0;
            while (read < buf.Length)
            {
                int n = stream.Read(buf, read, buf.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        public void Send(int cmdId, object msg)
        {
            SendRaw(cmdId, GameServerHost.Serialize(msg));
        }

        public void SendRaw(int cmdId, byte[] body)
        {
            if (Closed) return;
            byte[] frame = new byte[9 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, 5 + body.Length);
            BinaryPrimitives.WriteInt16BigEndian(frame.AsSpan(4), (short)cmdId);
            body.CopyTo(frame, 9);
            try { lock (writeLock) stream.Write(frame, 0, frame.Length); }
            catch (Exception) { Close(); }
        }

        public void Close()
        {
            Closed = true;
            try { client.Close(); } catch (Exception) { }
        }
    }

    public sealed partial class GameServerHost
    {
        internal readonly List<Conn> conns = new List<Conn>();
        readonly List<string> kefuMessages = new List<string>();

        internal static T Parse<T>(byte[] body)
        {
            using (MemoryStream ms = new MemoryStream(body)) return Serializer.Deserialize<T>(ms);
        }

        /// <summary>Protobuf bytes of msg (none for null), with required strings and sub-messages that were left null filled in.</summary>
        internal static byte[] Serialize(object msg)
        {
            if (msg == null) return new byte[0];
            Complete(msg);
            using (MemoryStream ms = new MemoryStream())
            {
                RuntimeTypeModel.Default.Serialize(ms, msg);
                return ms.ToArray();
            }
        }

        static void Complete(object msg)
        {
            foreach (PropertyInfo p in msg.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0) continue;
                object v = p.GetValue(msg);
                if (v == null && p.CanWrite && p.PropertyType == typeof(string)) p.SetValue(msg, "");
                else if (v == null && p.CanWrite && p.PropertyType.GetCustomAttribute<ProtoContractAttribute>() != null && !p.PropertyType.IsEnum)
                {
                    v = Activator.CreateInstance(p.PropertyType);
                    p.SetValue(msg, v);
                    Complete(v);
                }
                else if (v is IList && p.PropertyType.IsGenericType && p.PropertyType.GetGenericArguments()[0].GetCustomAttribute<ProtoContractAttribute>() != null)
                {
                    foreach (object item in (IList)v) if (item != null) Complete(item);
                }
                else if (v != null && p.PropertyType.GetCustomAttribute<ProtoContractAttribute>() != null && !p.PropertyType.IsEnum) Complete(v);
            }
        }

        internal Conn LobbyConn(int uid)
        {
            return conns.LastOrDefault(c => !c.IsRoom && !c.Closed && c.Uid == uid);
        }

        internal void OnClosed(Conn c)
        {
            conns.Remove(c);
            if (c.Room != null) c.Room.OnDisconnect(c);
        }

        internal void SyncProp(Account a, int propId)
        {
            Conn c = LobbyConn(a.Uid);
            if (c != null) c.Send((int)MSG_ID.SERVER_PropSync, new S2CPropSync { propID = propId, propNum = a.Prop[propId] });
        }

        internal void OnLobbyFrame(Conn c, int cmd, byte[] body)
        {
            switch ((MSG_ID)cmd)
            {
                case MSG_ID.CLIENT_Heart:
                    c.Send((int)MSG_ID.SERVER_Heart, null);
                    break;
                case MSG_ID.CLIENT_UserLogin:
                    {
                        C2SUserLogin m = Parse<C2SUserLogin>(body);
                        Account a;
                        if (!accounts.TryGetValue(m.userID, out a) || a.Token == "" || a.Token != m.token)
                        {
                            c.Send((int)MSG_ID.SERVER_UserLogin, new S2CUserLogin { result = ErrNo.ERR_LOGIN_TOKEN });
                            break;
                        }
                        foreach (Conn old in conns.Where(x => !x.IsRoom && x != c && x.Uid == a.Uid).ToList())
                        {
                            old.Send((int)MSG_ID.SERVER_Kickout, new S2CKickout { reason = KickoutEnum.Reason_DupLogin });
                            old.Uid = 0;
                            old.Close();
                        }
                        c.Uid = a.Uid;
                        c.Send((int)MSG_ID.SERVER_UserLogin, new S2CUserLogin { result = ErrNo.GENERAL_SUCCESS });
                        break;
                    }
                case MSG_ID.CLIENT_UserLogout:
                    c.Uid = 0;
                    c.Close();
                    break;
                case MSG_ID.CLIENT_OnlineNum:
                    c.Send((int)MSG_ID.SERVER_OnlineNum, new S2COnlineNumReply { num = conns.Where(x => !x.IsRoom && x.Uid > 0).Select(x => x.Uid).Distinct().Count() });
                    break;
                case MSG_ID.CLIENT_Chat:
                    {
                        C2SChat m = Parse<C2SChat>(body);
                        Account a;
                        if (c.Uid == 0 || !accounts.TryGetValue(c.Uid, out a)) { c.Send((int)MSG_ID.SERVER_Chat, new S2CChat { result = ErrNo.ERR_LOGIN_TOKEN }); break; }
                        if (string.IsNullOrEmpty(m.content)) { c.Send((int)MSG_ID.SERVER_Chat, new S2CChat { result = ErrNo.ERR_GENERAL_CLIENT_PARAM }); break; }
                        if (a.Prop[7] < 1) { c.Send((int)MSG_ID.SERVER_Chat, new S2CChat { result = ErrNo.ERR_CHAT_HORN }); break; }
                        a.Prop[7]--;
                        SyncProp(a, 7);
                        foreach (Conn x in conns.Where(x => !x.IsRoom && x.Uid > 0).ToList())
                            x.Send((int)MSG_ID.SERVER_Chat, new S2CChat { result = ErrNo.GENERAL_SUCCESS, content = m.content, userName = a.Nick });
                        break;
                    }
                case MSG_ID.CLIENT_KefuMessage:
                    {
                        C2SKefuMessage m = Parse<C2SKefuMessage>(body);
                        if (c.Uid == 0 || string.IsNullOrEmpty(m.msg)) { c.Send((int)MSG_ID.SERVER_KefuMessage, new S2CKefuMessage { msg = "发送失败，内容为空或未登录" }); break; }
                        kefuMessages.Add(c.Uid + ": " + m.msg);
                        c.Send((int)MSG_ID.SERVER_KefuMessage, new S2CKefuMessage { msg = "" });
                        break;
                    }
            }
        }

        // ---- control path: send any message to a connected player ----

        static readonly Dictionary<int, Type> roomMessages = new Dictionary<int, Type>
        {
            {64, typeof(ProStcActionFailed)}, {65, typeof(ProStcLoginSuccess)}, {66, typeof(ProStcLogoutSuccess)}, {67, typeof(ProStcLoginConflict)},
            {68, typeof(ProStcUpdateUserInfo)}, {69, typeof(ProStcHeart)}, {70, typeof(ProStcEnterTableSuccess)}, {71, typeof(ProStcUserEnter)},
            {72, typeof(ProStcUserOut)}, {73, typeof(ProStcMatchNewRound)}, {74, typeof(ProStcGameReadyStart)}, {75, typeof(ProStcUserReady)},
            {76, typeof(ProStcGameDealCardStart)}, {77, typeof(ProStcGameChangeCardStart)}, {78, typeof(ProStcChangeCardSuccess)},
            {79, typeof(ProStcGameChangeCardEnd)}, {80, typeof(ProStcGameCheckCardStart)}, {81, typeof(ProStcCheckCardSuccess)},
            {82, typeof(ProStcGameCheckCardEnd)}, {83, typeof(ProStcNotifyUserTouchCard)}, {84, typeof(ProStcBroadUserStartOutCard)},
            {85, typeof(ProStcBroadUserOutCard)}, {86, typeof(ProStcBroadWaitCard)}, {87, typeof(ProStcBroadUserDoubleCard)},
            {88, typeof(ProStcBroadUserThreeCard)}, {89, typeof(ProStcBroadUserThreeCardBeGrab)}, {90, typeof(ProStcBroadUserThreeCardSettle)},
            {91, typeof(ProStcBroadUserWinCard)}, {92, typeof(ProStcBroadWaitPay)}, {93, typeof(ProStcBroadUserGiveUp)}, {94, typeof(ProStcBroadUserPayEnd)},
            {95, typeof(ProStcUserEnterMustLostState)}, {96, typeof(ProStcUserFinishMustLostState)}, {97, typeof(ProStcGameEnd)}, {98, typeof(ProStcMatchEnd)},
            {99, typeof(ProStcChatStr)}, {100, typeof(ProStcChatExp)}, {101, typeof(ProStcChatCommonStr)}, {102, typeof(ProStcGift)},
            {103, typeof(ProStcSysNotify)}, {104, typeof(ProStcNetBlocking)}, {105, typeof(ProStcReqDestroyTable)}, {106, typeof(ProStcRespDestroyTable)},
            {107, typeof(ProStcBroadOutCardIndex)}, {108, typeof(ProStcBroadTouchCardInsertIndex)}, {109, typeof(ProStcBroadUserOtherWinLoss)},
            {110, typeof(ProStcBroadRoomIsDestroy)}, {111, typeof(ProcStcHistoryInfo)}, {112, typeof(ProStcHostingOperator)},
            {113, typeof(ProStcReqWinLossRecord)}, {114, typeof(ProStcBroadBuyHorseReady)}, {115, typeof(ProStcBroadBuyHorseSuccess)},
            {116, typeof(ProStcBroadBuyHorseEnd)}, {117, typeof(ProStcBroadUserVoice)}, {118, typeof(ProStcOpenChest)},
        };

        static readonly Dictionary<int, Type> lobbyMessages = new Dictionary<int, Type>
        {
            {(int)MSG_ID.SERVER_UserLogin, typeof(S2CUserLogin)}, {(int)MSG_ID.SERVER_Kickout, typeof(S2CKickout)},
            {(int)MSG_ID.SERVER_OnlineNum, typeof(S2COnlineNumReply)}, {(int)MSG_ID.SERVER_Chat, typeof(S2CChat)},
            {(int)MSG_ID.SERVER_Broadcast, typeof(S2CBroadcast)}, {(int)MSG_ID.SERVER_InfoSync, typeof(S2CInfoSync)},
            {(int)MSG_ID.SERVER_TipMessage, typeof(S2CUserLogin)}, {(int)MSG_ID.SERVER_KefuMessage, typeof(S2CKefuMessage)},
            {(int)MSG_ID.SERVER_Mail, typeof(S2CMail)}, {(int)MSG_ID.SERVER_OfflineMsg, typeof(S2CUserLogin)},
            {(int)MSG_ID.SERVER_PropSync, typeof(S2CPropSync)},
        };

        /// <summary>
        /// POST control/send {"socket":"room"|"lobby","userId":N,"msgId":97 or "S2C_GameEnd","fields":{...}}: builds the
        /// message class of that id from fields (nested objects and lists too) and sends it to that player's connection.
        /// </summary>
        JsonData ControlSend(JsonData q)
        {
            bool room = S(q, "socket") != "lobby";
            string idText = S(q, "msgId");
            int id;
            if (!int.TryParse(idText, out id))
            {
                object e;
                if (room ? !Enum.TryParse(typeof(ROOM_MSG_ID), idText, out e) : !Enum.TryParse(typeof(MSG_ID), idText, out e)) return Fail(1, "unknown msgId " + idText);
                id = Convert.ToInt32(e);
            }
            Type t;
            if (!(room ? roomMessages : lobbyMessages).TryGetValue(id, out t)) return Fail(1, "no message class for id " + id);
            Conn c = conns.LastOrDefault(x => x.IsRoom == room && !x.Closed && x.Uid == I(q, "userId") && x.Uid > 0);
            if (c == null) return Fail(2, "user " + I(q, "userId") + " is not connected to the " + (room ? "room" : "lobby") + " socket");
            JsonData fields = q.IsObject && q.Keys.Contains("fields") ? q["fields"] : null;
            object msg = FromJson(t, fields);
            // A settlement is handled only by the seat it names: one left without SeatId goes to the recipient's seat.
            if (msg is ProStcGameEnd && c.Room != null && (fields == null || !fields.Keys.Contains("SeatId"))) ((ProStcGameEnd)msg).SeatId = c.Room.SeatOf(c.Uid);
            if (room && c.Room != null) c.Room.SendControl(c, id, msg);
            else c.Send(id, msg);
            return Ok("msgId", id, "type", t.Name);
        }

        /// <summary>Fills an object of type t from JSON: keys match property names (case-insensitive); get-only lists are filled in place.</summary>
        static object FromJson(Type t, JsonData d)
        {
            if (d == null) return t.IsValueType ? Activator.CreateInstance(t) : (t == typeof(string) ? "" : Activator.CreateInstance(t));
            if (t == typeof(string)) return d.IsString ? (string)d : d.ToJson();
            if (t.IsEnum) return d.IsString ? Enum.Parse(t, (string)d, true) : Enum.ToObject(t, int.Parse(d.ToJson()));
            if (t == typeof(bool)) return d.IsBoolean ? (bool)d : d.ToJson() != "0" && !d.ToJson().Contains("false");
            if (t.IsPrimitive) return Convert.ChangeType(d.IsString ? (string)d : d.ToJson(), t, System.Globalization.CultureInfo.InvariantCulture);
            object o = Activator.CreateInstance(t);
            if (!d.IsObject) return o;
            foreach (string key in d.Keys)
            {
                PropertyInfo p = t.GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null) throw new ArgumentException(t.Name + " has no field " + key);
                if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType.IsGenericType)
                {
                    IList list = (IList)p.GetValue(o);
                    if (list == null) { list = (IList)Activator.CreateInstance(p.PropertyType); p.SetValue(o, list); }
                    if (d[key] != null && d[key].IsArray) foreach (JsonData item in d[key]) list.Add(FromJson(p.PropertyType.GetGenericArguments()[0], item));
                }
                else p.SetValue(o, FromJson(p.PropertyType, d[key]));
            }
            return o;
        }
    }
}
