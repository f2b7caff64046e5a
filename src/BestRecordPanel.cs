/*
 * Fills the best-record popup from the latest game result and the updated best-record info, then
 * restarts its audio. The "#,#0" format groups thousands, so 12345 shows as "12,345" and 0 still
 * shows "0".
 */
using UnityEngine;

[System.Serializable]
public class BestRecordPanel : MonoBehaviour
{
	public UILabel	distanceLbl;
	public UILabel	scoreLbl;
	public UILabel	beforeBestRecordLbl;
	public UILabel	curBestRecordLbl;
	public AudioClip effectSound ;
	public AudioSource audioSource;

	public virtual void  InitPopupPanel ( long param  )  {
		distanceLbl.text		= MyInfo.gRecentGameResultInfo.mDistance.ToString("#,#0");
		scoreLbl.text			= MyInfo.gRecentGameResultInfo.mScore.ToString("#,#0");
		beforeBestRecordLbl.text= MyInfo.gUpdateGameResultInfo.mBeforeBestRecord.ToString("#,#0");
		curBestRecordLbl.text	= MyInfo.gUpdateGameResultInfo.mBestRecord.ToString("#,#0");
		
		// Stop clears what was playing. The effect then plays once, and Play(10) restarts the
		// source's own clip after a 10-sample delay.
		audioSource.Stop();
		audioSource.PlayOneShot( effectSound );
		audioSource.Play(10);

	}
}
