/*
 * Builds an outgoing packet body in a shared static 512-byte buffer. Init allocates a fresh buffer
 * and resets the cursor. Each Set call writes at nextPos and advances it by the value's size, and
 * GetSize reports how many bytes have been written. Values use BitConverter's machine byte order,
 * and Init must run before the first write.
 */
using UnityEngine;

[System.Serializable]
public class PacketGenerator : MonoBehaviour {
	public static int nextPos;
    public static int curPos;

    public static byte[] mData;
    
    public static void Init() {
        mData   = new byte[512];
        
        curPos  = 0;
        nextPos = 0;
    } // end Init

    public static void SetBool( bool @bool ) {
        curPos = nextPos;
        ++ nextPos;

        // BitConverter gives one byte for a bool: 1 for true, 0 for false.
        System.Buffer.BlockCopy( System.BitConverter.GetBytes( @bool ), 0, mData, curPos, 1 );
    } // end SetBool

    public static void SetByte( byte _byte ) {
        curPos = nextPos;        
        ++ nextPos;

        mData[ curPos ] = _byte;
    } // end SetByte

    public static void SetInt16( short int16 ) {
        curPos = nextPos;        
        nextPos += 2;

        System.Buffer.BlockCopy( System.BitConverter.GetBytes( int16 ), 0, mData, curPos, 2 );
    } // end SetInt16

    public static void SetInt32( int int32 ) {
       curPos = nextPos;        
       nextPos += 4;

       System.Buffer.BlockCopy( System.BitConverter.GetBytes( int32 ), 0, mData, curPos, 4 );
    } // end SetInt32

    public static void SetInt64( long int64 ) {
       curPos = nextPos;        
       nextPos += 8;

       System.Buffer.BlockCopy( System.BitConverter.GetBytes( int64 ), 0, mData, curPos, 8 );
    } // end SetInt64
    
    /// <summary>
    /// nextPos is the end of the last field, e.g. SetInt32 followed by SetByte returns 5.
    /// </summary>
    public static int GetSize() {
        return nextPos;
    } // end GetSize
}
