/*
 * Frames outgoing payloads and parses incoming frames for a TCP link held in a TCPSocketSystem. A
 * frame is two start bytes, a little-endian short length, that many payload bytes, and two end
 * bytes. Each send method builds the payload in a SendPacket, starting with a short command, and
 * Send wraps it in a frame. On receipt, OnRead checks the frame, ProcessPacket reads the command
 * and a command-specific reader fills the user-info objects, then a Receive method marks the
 * matching NetMainTime Complete. m_eProc carries the command from ProcessPacket back to OnRead and
 * is reset to None after each frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ClientSocket
{
	public const byte PACKET_START1 = 161;

	public const byte PACKET_START2 = 177;

	public const byte PACKET_END1 = 26;

	public const byte PACKET_END2 = 27;

	AbstractSocket socket;

	eProc m_eProc;

	public ClientSocket()
	{
		socket = new TCPSocketSystem(this);
	}

	private void PrintMsg(string strMsg)
	{
		Debug.Log(strMsg);
	}

	public bool IsConnected()
	{
		return socket.IsConnected();
	}

	#region send

	/// <summary>
	/// Copies the first data.sSize payload bytes between the markers; the whole frame must fit the
	/// 16384-byte buffer of the new SendPacket, or the writer throws.
	/// </summary>
	public void Send(PacketData data)
	{
		SendPacket packet = new SendPacket();
		packet.bw.Write(PACKET_START1);
		packet.bw.Write(PACKET_START2);
		packet.bw.Write(data.sSize);
		packet.bw.Write(data.stream, 0, data.sSize);
		packet.bw.Write(PACKET_END1);
		packet.bw.Write(PACKET_END2);
		packet.EndPacket();
		socket.Send(packet.stream, packet.sSize);

		packet = null;
	}
	#endregion send

	public bool Connect(string host, int port)
	{
		return socket.Connect(host, port);
	}

	public void Poll()
	{
		socket.Poll();
	}

	public void Close(int errorCode)
	{
		socket.Disconnect();
		OnClose(errorCode);
	}


	#region on event
	public void OnClose(int errCode)
	{
		PrintMsg("client socket is closed!");

		if (errCode != 0)
		{
		}
	}


	public void OnErrorMessage(string strErrorMessage)
	{
		PrintMsg(strErrorMessage);
	}

	/// <summary>
	/// Returns how many bytes it took from the front of stream: 0 when size is too small to decide,
	/// the bytes read so far when a marker or length check fails, or the whole frame length on
	/// success. A 6-byte payload makes a 12-byte frame; with size 11 it returns 0, and with size 12
	/// it returns 12.
	/// </summary>
	public int OnRead(byte[] stream, int size)
	{
		Debug.Log("------------------- TCP Recv");
		int readPosition = 0;

		// 최소 2바이트 이상이여야함
		if (size < 2)
		{
			return 0;
		}

		MemoryStream ms = new MemoryStream(stream);
		BinaryReader br = new BinaryReader(ms);

		// 시작패킷 체크
		byte byte0 = br.ReadByte();
		readPosition++;
		byte byte1 = br.ReadByte();
		readPosition++;

		// A wrong start marker ends the attempt after the two bytes just read, so 2 is returned.
		if (byte0 != PACKET_START1 || byte1 != PACKET_START2)
		{
			return readPosition;
		}


		if (size < 4)
		{
			return 0;
		}

		short sSize = br.ReadInt16();
		readPosition += 2;

		// A negative length, or one too large for the whole buffer, counts as a bad frame. A frame
		// that fits the buffer but not yet size returns 0 below.
		if (sSize < 0 || readPosition + sSize + 2 > stream.Length)
		{
			return readPosition;
		}

		if (size < readPosition + sSize + 2)
		{
			return 0;
		}

		PacketData pData = new PacketData();
		pData.sSize = sSize;
		pData.stream = br.ReadBytes(sSize);
		readPosition += sSize;

		// 끝패킷 체크
		byte eByte0 = br.ReadByte();
		readPosition++;
		byte eByte1 = br.ReadByte();
		readPosition++;

		if (eByte0 != PACKET_END1 || eByte1 != PACKET_END2)
		{
			return readPosition;
		}

		// ProcessPacket sets m_eProc, so the dispatch below must run after it.
		ProcessPacket(pData);

		pData = null;
		ms = null;
		br = null;

		switch (m_eProc)
		{
			case eProc.PROC_GET_FRIEND_SCORE:
				ReceiveFriendScore();
				break;
			case eProc.PROC_UPDATE_RANK_POINT:
				ReceiveUpdateRankPoint();
				break;
			case eProc.PROC_GET_FRIEND_LIST:
				ReceiveFriendList();
				break;
		}
		Debug.Log("------------------- TCP Recv : " + m_eProc);
		m_eProc = eProc.None;

		return readPosition;
	}

	private void ReceiveFriendScore()
	{
		// Marking the NetMainTime Complete lets its next Update shut the socket down and call its
		// DelComplete delegate.
		NetMainTime netTime = NetworkMain.Instance().GetConnectState(eProc.PROC_GET_FRIEND_SCORE);
		if (netTime != null)
		{
			Debug.Log("PROC_GET_FRIEND_SCORE Complete ---------------------------------------------");
			netTime.SetNetTimeState(NetMainTime.E_NetTime.Complete);
		}
		else
		{
			Debug.Log("Null PROC_GET_FRIEND_SCORE");
		}
	}

	private void ReceiveUpdateRankPoint()
	{
		NetMainTime netTime = NetworkMain.Instance().GetConnectState(eProc.PROC_UPDATE_RANK_POINT);
		if (netTime != null)
		{
			Debug.Log("PROC_UPDATE_RANK_POINT Complete ---------------------------------------------");
			netTime.SetNetTimeState(NetMainTime.E_NetTime.Complete);
		}
		else
		{
			Debug.Log("Null PROC_UPDATE_RANK_POINT");
		}
	}

	private void ReceiveFriendList()
	{
		NetMainTime netTime = NetworkMain.Instance().GetConnectState(eProc.PROC_GET_FRIEND_LIST);
		if (netTime != null)
		{
			Debug.Log("PROC_GET_FRIEND_LIST Complete ---------------------------------------------");
			netTime.SetNetTimeState(NetMainTime.E_NetTime.Complete);
		}
		else
		{
			Debug.Log("Null PROC_GET_FRIEND_LIST");
		}
	}
	#endregion on event

	public void ProcessPacket(PacketData data)
	{
		MemoryStream ms = new MemoryStream(data.stream);
		BinaryReader br = new BinaryReader(ms);

		// The first two payload bytes are the command; an unknown command leaves m_eProc as it was
		// and the rest unread.
		short sCmd = br.ReadInt16();

		PrintMsg("ProcessPacket:" + sCmd);
		switch ((eProc)sCmd)
		{
			case eProc.PROC_GET_FRIEND_SCORE:
				m_eProc = eProc.PROC_GET_FRIEND_SCORE;
				ProcGetFriendScore(br);
				break;
			case eProc.PROC_UPDATE_RANK_POINT:
				m_eProc = eProc.PROC_UPDATE_RANK_POINT;
				ProcUpdateRankPoint(br);
				break;
			case eProc.PROC_GET_FRIEND_LIST:
				m_eProc = eProc.PROC_GET_FRIEND_LIST;
				ProcGetFriendList(br);
				break;
		}

		ms = null;
		br = null;
	}

	public void ProcGetFriendScore(BinaryReader br)
	{
		short sCount = br.ReadInt16();

		FriendScore score = MyApplication.Instance.UserInfoManager.GetFriendScore();
		// The score list is cleared first, so it is replaced rather than appended to; each record
		// is three 32-bit ints, so 3 friends read 2 + 36 bytes.
		score.ClearFriendUnitInfos();

		for (int i = 0; i < sCount; i++)
		{
			FriendUnitScore info = new FriendUnitScore();
			info.Wid = br.ReadInt32();
			info.Score = br.ReadInt32();
			info.Distance = br.ReadInt32();

			score.AddFriendUnitScore(info);
		}
	}

	public void ProcGetFriendList(BinaryReader br)
	{
		short sCount = br.ReadInt16();

		FriendInfo info = MyApplication.Instance.UserInfoManager.GetFriendInfo();
		info.ClearFriendUnitInfos();

		for (int i = 0; i < sCount; i++)
		{
			FriendUnitInfo unit = new FriendUnitInfo();

			unit.Wid = br.ReadInt32();

			// Friend records vary in length: a 32-bit id, a short byte count and that many UTF-8
			// bytes, two one-byte flags, and two 32-bit ints, of which the second is read only to
			// skip it.
			short byteSize = br.ReadInt16();
			unit.ProviderUid = Encoding.UTF8.GetString(br.ReadBytes(byteSize), 0, byteSize);

			unit.GiftDeny = br.ReadByte();
			unit.InviteDeny = br.ReadByte();

			unit.NextSendPresent = br.ReadInt32();
			br.ReadInt32();

			info.AddFriendUnitInfo(unit);
		}

	}

	public void ProcUpdateRankPoint(BinaryReader br)
	{
		short sValue = br.ReadInt16() ;
	}

	public void SendProcGetFriendScore(List<int> listFriendWid)
	{
		Debug.Log(string.Format("---------------->> SendProcGetFriendScore count = {0}", listFriendWid.Count.ToString()));

		// The count is written as a short and also bounds the loop, so a list of more than 32767
		// ids wraps negative and no ids are written.
		short sCount = (short)listFriendWid.Count;

		SendPacket packet = new SendPacket();
		packet.bw.Write((short)1000);
		packet.bw.Write(sCount);
		for (int i = 0; i < sCount; i++)
		{
			packet.bw.Write(listFriendWid[i]);
		}
		packet.EndPacket();
		Send(packet);

		packet = null;
	}

	public void SendProcUpdateRankPoint(int iWid, int iScore, int iDistance)
	{
		Debug.Log(string.Format("---------------->> SendProcUpdateRankPoint {0}, {1}, {2}", iWid, iScore, iDistance));

		SendPacket packet = new SendPacket();
		packet.bw.Write((short)1001);
		packet.bw.Write(iWid);
		packet.bw.Write(iScore);
		packet.bw.Write(iDistance);
		packet.EndPacket();
		Send(packet);

		packet = null;
	}


	public void SendProcGetFriendList(int iWid)
	{
		Debug.Log("---------------->> TCP SendProcGetFriendList wID = " + iWid.ToString());

		SendPacket packet = new SendPacket();
		packet.bw.Write((short)(1002));
		packet.bw.Write(iWid);
		packet.EndPacket();
		Send(packet);

		packet = null;
	}
}
