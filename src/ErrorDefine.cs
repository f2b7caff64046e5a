/*
 * Maps a numeric result code to success or failure.
 */
using UnityEngine;

[System.Serializable]
public class ErrorDefine : MonoBehaviour
{
    /// <summary>
    /// Only ERROR_CODE.NONE counts as success, and every other value returns false.
    /// </summary>
    public static bool IsSuccessed( int errorCode)
    {
        if( (int)ERROR_CODE.NONE == errorCode )
            return true;
        return false;
    }
}
