using UnityEngine;
using System.IO;

[System.Serializable]
public class NetBridge : MonoBehaviour{
#region PROPERTIES
	public	int	CURRENT_VERSION			= 1;
	
	public	string	m_wkey				= string.Empty;
	public	int		m_cert_uesr;
	public	int		m_cert_svr;
	public	int		m_cert_r_no;
	public	byte	m_matchType;
	public	int		m_uid;
	public	int		m_serverType;
	
	public	NetworkProxy		connectNetwork;
	public	AppMainProcess		appMain;
#endregion
	
	public virtual void InitNetBridge()
	{
	} // end InitNetBridge
	
	// Use this for initialization
	public virtual void Start ()
	{
		connectNetwork		= GameObject.FindObjectOfType( typeof(NetworkProxy) ) as NetworkProxy;
        appMain				= GameObject.FindObjectOfType( typeof(AppMainProcess) ) as AppMainProcess;
	} // end Start
	
	// Update is called once per frame
	public virtual void Update (){
		
	} // end Update

	public virtual void ShowDisconnectServerPopup(){
		
	} // end ShowDisconnectServerPopup
	
	/// <summary>
	/// 16-byte little-endian header: size at 0, type at 2, crypt at 6, and error code at 8. The
	/// body is read only when size is positive, and ReadBytes can return fewer bytes than size if
	/// the data is short.
	/// </summary>
	public virtual void UserMessage( byte[] data ){
		MemoryStream ms 		= new MemoryStream( data );
		BinaryReader br 		= new BinaryReader(ms);
		
		byte[] edata			= new byte[16];
		edata = br.ReadBytes(16);
		int		crypt			= reverseByte2ToInt(edata, 6);
		int		size			= reverseByte2ToInt(edata, 0);
		int		packetType		= reverseByte2ToInt(edata, 2);
		int		err_code 		= reverseByte4ToInt(edata, 8);
		byte[] dataPacket		= null;

        if( size > 0 )
		{
			dataPacket		= new byte[size];
			dataPacket		= br.ReadBytes(size);
			TCPReceive(packetType, dataPacket, crypt, err_code);
			br.Close();
			ms.Close();
		}
  		else
		{
            br.Close();
			ms.Close();
		}
	} // end UserMessage

	/// <summary>
	/// Sends the body to PacketProcess's recv_ handler named after the packet id's PROTOCOL_ID name
	/// (SendMessage leaves the body off for the handlers that take none); the handler reads the
	/// reply's own result from the body. A non-zero header error code goes to OnError first.
	/// </summary>
    public virtual void TCPReceive( int packetType, byte[] packetData, int result, int err_code ){                   
		GameObject target		= connectNetwork.m_packetProcessObj;
		if( 0 != err_code )
			target.SendMessage("OnError", err_code);
		string name				= System.Enum.GetName(typeof(PROTOCOL_ID), packetType);
		if( null != name )
			target.SendMessage("recv_" + name, packetData);
		else
			Debug.LogWarning("NetBridge: unknown packet id " + packetType);
    } // end TCPReceive
    
	/// <summary>
	/// Writes little-endian bytes starting at offset, low byte first; the caller's array must hold
	/// offset+4 bytes.
	/// </summary>
	public virtual void reverseIntToByte4(byte[] data, int value, int offset)
	{
		data[offset++] = (byte)((value & 0x000000ff) );
		data[offset++] = (byte)((value & 0x0000ff00) >> 8);
		data[offset++] = (byte)((value & 0x00ff0000) >> 16);
		data[offset]   = (byte)((value & 0xff000000 ) >> 24);
	} // end reverseIntToByte4

	public virtual void reverseIntToByte2(byte[] data, int value, int offset)
	{
		data[offset++] = (byte)((value & 0x000000ff) );
		data[offset]   = (byte)((value & 0x0000ff00) >> 8);
	} // end reverseIntToByte2
	
	/// <summary>
	/// Rebuilds a little-endian int from offset to offset+3; byte 3 sets the sign.
	/// </summary>
	public virtual int reverseByte4ToInt(byte[] data, int offset)
	{
		return (data[offset++] & 0x000000ff | ((data[offset++]<<8) & 0x0000ff00) | ((data[offset++]<<16) & 0x00ff0000) | ((data[offset]<<24) & unchecked((int)0xff000000)) );
	} // end reverseByte4ToInt

	/// <summary>
	/// Returns 0 to 65535 from two little-endian bytes, without sign extension.
	/// </summary>
	public virtual int reverseByte2ToInt(byte[] data, int offset)
	{
		return (data[offset++] & 0x000000ff | ((data[offset]<<8) & 0x0000ff00));
	} // end reverseByte2ToInt
}
