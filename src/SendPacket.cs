/*
 * Writes a payload into the inherited 16384-byte buffer; EndPacket stores the written length in
 * sSize and closes the writer.
 */
using System.IO;

public class SendPacket : PacketData
{
	private MemoryStream ms;
	public BinaryWriter bw;

	public SendPacket()
	{
		StartPacket();
	}

	private void StartPacket()
	{
		ms = new MemoryStream(stream);
		bw = new BinaryWriter(ms);
	}

	public void EndPacket()
	{
		sSize = (short)(bw.Seek(0, SeekOrigin.Current));
		bw.Close();
		ms.Close();
	}
}
