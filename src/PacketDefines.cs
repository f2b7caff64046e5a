/// <summary>
/// Result codes that ErrorProcess and ErrorDefine compare with the i32 result of a server reply.
/// Each takes the code of the matching EErrorCode, the list the server's codes are written in.
/// </summary>
public enum ERROR_CODE
{
	NONE								= (int)EErrorCode.eEC_NO_ERROR,
	// START_GAME with too few coins (boots).
	GAME_COIN_UNDER						= (int)EErrorCode.eEC_CS_R_START_GAME__NOT_ENOUGH_COIN,
	// EErrorCode has no code for a second login of the account; the next free one of the login block.
	PLAYER_LOGIN_ANOTHER_USER_EXIST		= 103,
	LOGIN_REGISTER						= (int)EErrorCode.eEC_DBTASK_LOGIN_ERROR,
	PARAM_LACK_OF_CASH					= (int)EErrorCode.eEC_CS_R_BUY_ITEM_NOT_ENOUGH_CASH,
	PARAM_LACK_OF_MONEY					= (int)EErrorCode.eEC_CS_R_BUY_ITEM_NOT_ENOUGH_MONEY,
	// The login's key was refused: ErrorProcess quits at once.
	PLAYER_LOGIN_INFO					= (int)EErrorCode.eEC_INVALID_AUTH_KEY,
}

/// <summary>
/// The u8 type that opens an END_GAME reply (PacketProcess.recv_CS_R_END_GAME) and picks the
/// fields after it. 0 is left for no reward, as in EAwardType and EGameInfoType.
/// </summary>
public enum EGameResultReward
{
	eGRR_UserInfo		= 1,
	eGRR_Ticket,
	eGRR_Item,
	eGRR_Char,
	eGRR_Tutorial,
}
