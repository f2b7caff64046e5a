/*
 * Represents one message row. SetInfo fills the title and time labels and uses its third argument
 * as the blind sprite's name. LoadWWWImage, run as a coroutine, downloads an image into the icon
 * texture and marks the item complete.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TransactionInfoPanelMsgItem : MonoBehaviour
{
    public UILabel tranLbl;
    public UILabel tranLblTime;
    public UITexture tranIcon;

    [HideInInspector]
    public bool isCompleted;

    public UISprite blindImgSpr;

    virtual public void Awake()
    {
        isCompleted = false;
    }
    virtual public void SetInfo(string strTitle,string tranTime,string tranIcoUrl)
    {
        tranLbl.text = strTitle;
        tranLblTime.text = tranTime;
        
        blindImgSpr.spriteName = tranIcoUrl;
    }

    virtual public IEnumerator LoadWWWImage(string url)
    {
        // An empty URL ends the coroutine at once and leaves isCompleted false, so
        // SubTransactionInfoPanel will not hide that item when it scrolls out of view.
        if(url.Length == 0)
            yield break;

        WWW www = new WWW(url);

        yield return www;

        tranIcon.mainTexture = www.texture;
        tranIcon.enabled = true;
        isCompleted = true;
    }

   virtual public void Main() { }

}
