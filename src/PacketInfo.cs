/*
 * Plain holder for a packet's protocol id, size and payload, zeroed and null by default.
 */
using UnityEngine;

[System.Serializable]
public class PacketInfo {
	public int mProtocolID;
	public int mSize;
	public byte[] mData;
	
    public PacketInfo() {
       mProtocolID 	= 0;
       mSize 		= 0;
       mData 		= null;
    } // end constructor
}
