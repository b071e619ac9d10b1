/// <summary>
/// Holds a fixed 16384-byte payload buffer and how many bytes are used.
/// </summary>
public class PacketData
{
	public const int BUF_SIZE = 16384;

	public short sSize = 0;

	public byte[] stream = new byte[16384];

	public PacketData()
	{

	}
}
