public abstract class AbstractSocket
{
	/**
		*<pre>
		*   현재 소켓이 사용중인 것인지 여부를 체크한다.
		*</pre>
	*/
	public abstract bool IsConnected();

	/**
		* 지정한 host와 port로 소켓을 연결한다.
	*/
	public abstract bool Connect(string host, int port);

	/**
	* 바이트 배열 형식의 데이터를 전송한다.
	*/
	public abstract void Send(byte[] data, int length);

	/**
	* <pre>
	* 서버로부터 데이터를 전송받는다.
	* 이 함수는 60분의 1초마다 호출하는 것을 권장한다.
	* </pre>
	*/
	public abstract void Poll();

	/**
		*<pre>
		* 소켓 연결을 종료한다.
		* close 함수에서 호출된다.
		* </pre>
	*/
	public abstract void Disconnect();
}
