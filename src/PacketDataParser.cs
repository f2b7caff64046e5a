using UnityEngine;
using System.Text;

[System.Serializable]
public class PacketDataParser : MonoBehaviour {
	public static int nextPos;
    public static int curPos;

    public static byte[] mData;
    
    public static void SetData( byte[] data ) {
		mData = data;
        
        curPos  = 0;
		nextPos = 0;
    } // end SetData
    
    public static bool GetBool() {
        curPos = nextPos;
        ++ nextPos;
        
        return System.BitConverter.ToBoolean( mData, curPos );
    } // end GetBool

    public static byte GetByte() {     
      curPos  = nextPos;
	  ++ nextPos;
	  
      return mData[curPos];
    } // end GetByte

	/// <summary>
	/// size is in bytes: a field of size/2 UTF-16 chars, padded with NULs; the string ends at the
	/// first NUL.
	/// </summary>
	public static string GetUnicodeString( int size ) {
		curPos      = nextPos;
		nextPos     += size;

        char[] data = new char[size];
        Encoding.Unicode.GetDecoder().GetChars( mData, curPos, size, data, 0 );
		return new string( data ).Split( '\0' )[0];
	} // end GetUnicodeString
    
    public static short GetInt16() {
        curPos = nextPos;
        nextPos += 2;
        return System.BitConverter.ToInt16( mData, curPos );
    } // end GetInt16

    public static int GetInt32() {
        curPos = nextPos;
        nextPos += 4;
        return System.BitConverter.ToInt32( mData, curPos );
    } // end GetInt32

	public static long GetInt64() {
       curPos = nextPos;
       nextPos += 8;
       return System.BitConverter.ToInt64( mData, curPos );
    } // end GetInt64
}
