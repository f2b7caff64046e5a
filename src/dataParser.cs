/*
 * Splits a received binary packet into header and payload, then forwards the payload by packet
 * type to one of two scene objects through Unity SendMessage. DataParsing reads the header fields
 * with byteArrayToValeue and hands the payload to TCPReceiveJS. The other helpers decode a
 * length-prefixed UTF-16 string and build semicolon-separated text.
 */
#pragma warning disable 0108
#pragma warning disable 1591
using System;

[Serializable]
public class dataParser : UnityEngine.MonoBehaviour {
	
	public dataParser() {
	}
	
	public UnityEngine.GameObject LogInMain;
	public UnityEngine.GameObject matchOn;
	
	public virtual void Start() {
	}
	
	public virtual void OnGUI() {
	}
	
	public virtual void Update() {
	}
	
	/// <summary>
	/// Appends "type;value;" to saveString. For example, "" with ("hp", 5) gives "hp;5;", and
	/// adding ("mp", 3) then gives "hp;5;mp;3;".
	/// </summary>
	public virtual string MakePacketString(string saveString, string typeString, object valueString) {
		if ((saveString == string.Empty))
		{
			saveString = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(typeString, ";"), valueString), ";");
		}
		else
		{
			saveString = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(saveString, typeString), ";"), valueString), ";");
		}
		return saveString;
	}
	
	public virtual void DataParsing(byte[] buffer) {
		// The header is 16 bytes. Bytes 0-1 hold the total size and bytes 2-3 the type, both low
		// byte first, and bytes 4-15 are skipped.
		if (((buffer == null) || (buffer.Length < 16)))
		{
			return;
		}
		byte[] tempBuffer = new byte[2];
		int index = 0;
		while ((index < 2))
		{
			tempBuffer[index] = buffer[index];
			index++;
		}
		int packetSize = byteArrayToValeue(tempBuffer, 2);
		// The size must cover the header and fit in the buffer, and any bytes past it are ignored.
		// For example, a 30-byte buffer starting 0x14 0x00 gives size 20 and a 4-byte payload
		// taken from bytes 16-19.
		if (((packetSize < 16) || (packetSize > buffer.Length)))
		{
			return;
		}
		index = 2;
		while ((index < 4))
		{
			tempBuffer[(index - 2)] = buffer[index];
			index++;
		}
		int packetType = byteArrayToValeue(tempBuffer, 2);
		byte[] packetDataArray = new byte[(packetSize - 16)];
		index = 16;
		while ((index < packetSize))
		{
			packetDataArray[(index - 16)] = buffer[index];
			index++;
		}
		TCPReceiveJS(packetType, packetDataArray);
	}
	
	/// <summary>
	/// Sizes 2 and 4 treat bytes[0] as the lowest byte, size 3 treats bytes[0] as the highest, and
	/// any other size returns 0. For example, {0x34, 0x12} with size 2 gives 0x1234.
	/// </summary>
	public virtual int byteArrayToValeue(byte[] bytes, int dataSize) {
		int returnValue = 0;
		int num = dataSize;
		if ((num == 1))
		{
			returnValue = (returnValue | ((bytes[0] & 255) << 0  ));
		}
		else
		{
			if ((num == 2))
			{
				returnValue = (returnValue | ((bytes[1] << 8  ) & 65280 ));
				returnValue = (returnValue | ((bytes[0] & 255) << 0  ));
			}
			else
			{
				if ((num == 3))
				{
					returnValue = (returnValue | ((bytes[0] << 16) & 16711680 ));
					returnValue = (returnValue | ((bytes[1] << 8 ) & 65280 ));
					returnValue = (returnValue | ((bytes[2] & 255) << 0  ));
				}
				else
				{
					if ((num == 4))
					{
						returnValue = (returnValue | ((bytes[3] << 24) & (-16777216) ));
						returnValue = (returnValue | ((bytes[2] << 16) & 16711680 ));
						returnValue = (returnValue | ((bytes[1] << 8 ) & 65280 ));
						returnValue = (returnValue | ((bytes[0] << 0 ) & 255 ));
					}
				}
			}
		}
		return returnValue;
	}
	
	public virtual string StringToByteArray(byte[] bytes) {
		// bytes[0] is a byte count, clamped to the bytes that follow, and those bytes are decoded
		// as UTF-16 little-endian. For example, {4, 0x41, 0, 0x42, 0} gives "AB".
		int length = Math.Min((int)bytes[0], (bytes.Length - 1));
		byte[] strBytes = new byte[length];
		int i = 1;
		while ((i < (length + 1)))
		{
			strBytes[(i - 1)] = bytes[i];
			i++;
		}
		return System.Text.Encoding.Unicode.GetString(strBytes);
	}
	
	public virtual void TCPReceiveJS(int packetType, byte[] packetData) {
		int num = packetType;
		// Types not listed here are dropped without notice.
		switch (num)
		{
		case 0x02:
			LogInMain.SendMessage("UserMessageLogIn", packetData);
			break;
		case 0x04:
			LogInMain.SendMessage("UserMessage_Update_HeroInfo", packetData);
			break;
		case 0x06:
			LogInMain.SendMessage("UserMessage_Create_HeroInfo", packetData);
			break;
		case 0x65:
			matchOn.SendMessage("UserMessageOff", packetData);
			break;
		case 0x66:
			matchOn.SendMessage("UserMessageReq", packetData);
			break;
		case 0x68:
			matchOn.SendMessage("UserMessageStart", packetData);
			break;
		case 0x69:
			matchOn.SendMessage("UserMessageEnd", packetData);
			break;
		case 0x6A:
			matchOn.SendMessage("UserMessageSync", packetData);
			break;
		case 0xC8:
			matchOn.SendMessage("UserMessageRelay", packetData);
			break;
		}
	}
	
	public virtual void Main() {
	}
}
