/*
 * Manages a scrolling list of transaction message items. OnFadeIn requests the list on the first
 * show and afterwards only once MSG_DEPO_REFRESH_TIME_SECOND has passed. RequestInfo clears the
 * list and either sends a server request or rebuilds the items from saved PlayerPrefs entries;
 * OnUpdateMsgInfo builds items from gNetworkMsgInfoList when it is called. Update hides completed
 * items that scroll outside the visible band.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SubTransactionInfoPanel : MonoBehaviour
{
    public GameObject gridObj;
    public GameObject msgItemPfb;
    public GameObject msgListObj;
    [HideInInspector]
    public LocalTime localTime;

    [HideInInspector]
    public PacketProcess packetProcess;

    [HideInInspector]
    public List<TransactionInfoPanelMsgItem> msgItemList = new List<TransactionInfoPanelMsgItem>();
    
    virtual public void Awake() 
    {
        // The PacketProcess is found once in the scene, and only the network path of RequestInfo
        // uses it.
        packetProcess = (PacketProcess)Object.FindObjectOfType(typeof(PacketProcess));
    }

    virtual public void OnFadeIn()
    {
        // A zero time value marks the first show. It records the current time and requests the
        // list at once.
        if(0 == localTime.value)
        {
            localTime.value = Time.time;

            RequestInfo();
        }
        else if(Define.IsUpdateTime(Define.MSG_DEPO_REFRESH_TIME_SECOND,localTime))
        {
            RequestInfo();
        }
    }

    virtual public void Update()
    {
        if(!HomeSceneMain.DoUpdate())
            return;
        if(UIControl.DoSkip((int)EUIPanel.eUIP_TranDepoPanel))
            return;

        for(int i=0;i<msgItemList.Count;++i)
        {
            // An item's place in the view is the list's y offset plus the item's own y. For
            // example, a list at 200 and an item at -850 give -650, which is below -600, so a
            // completed item is hidden. Items between -600 and 100 are always shown, and
            // incomplete items outside that band keep their current state.
            if((msgListObj.transform.localPosition.y + msgItemList[i].gameObject.transform.localPosition.y) < -600)
            {
                if(true==msgItemList[i].isCompleted)
                {
                    msgItemList[i].gameObject.SetActive(false);
                }
            }
            else if((msgListObj.transform.localPosition.y+msgItemList[i].gameObject.transform.localPosition.y)>100)
            {
                if(true==msgItemList[i].isCompleted)
                {
                    msgItemList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                msgItemList[i].gameObject.SetActive(true);
            }
        }
    }

    virtual public void RequestInfo()
    {
        InitMsgList();
        if(MyInfo.gUseNetwork)
        {
            MyInfo.gNetworkMsgInfoList.Clear();
            packetProcess.send_CS_R_GET_MESSAGELIST(MyInfo.gUserInfo.mUserID);
        }
        else
        {
            GameObject msgItemObj = null;
            TransactionInfoPanelMsgItem msgItemSc = null;
            if(PlayerPrefs.HasKey("tranInfoId"))
            {
                // Each saved entry is a semicolon-separated string. Fields 3, 1 and 2 become the
                // title, time and icon arguments of SetInfo, and field 0 is not read here.
                string[] _arr = PlayerPrefsX.GetUnicodeStringArray("tranInfoId");
                for(int i=0; i < _arr.Length ; ++i)
                {
                    UnityScript.Lang.Array playerInfoArray = new UnityScript.Lang.Array();
                    playerInfoArray = (UnityScript.Lang.Array)(System.Array)((string)_arr[i]).Split(";"[0]);

                    msgItemObj = (GameObject)GameObject.Instantiate(msgItemPfb);
                    msgItemSc = msgItemObj.GetComponent<TransactionInfoPanelMsgItem>();

                    msgItemSc.SetInfo((string)playerInfoArray[3],(string)playerInfoArray[1],(string)playerInfoArray[2]);
                

                    AddItem(msgItemObj);
                }
            }
            // Reposition is sent here only on the offline path; the network path repositions in
            // OnUpdateMsgInfo.
            gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
        }
    }

    virtual public void AddItem(GameObject itemObj)
    {
        itemObj.transform.parent = gridObj.transform;
        itemObj.transform.LookAt(gridObj.transform);

        itemObj.transform.localPosition = new Vector3(0,0,0);
        itemObj.transform.localScale = new Vector3(1,1,1);
        itemObj.transform.localRotation = Quaternion.identity;

        msgItemList.Add(itemObj.GetComponent<TransactionInfoPanelMsgItem>());
    }

    virtual public void OnUpdateMsgInfo()
    {
        GameObject msgItemObj = null;
        TransactionInfoPanelMsgItem msgItemSc = null;
        InitMsgList();
        // One item is created per message. When gUseKakao is set, only messages whose sender
        // matches an entry in gKakaoAppFriendList get an item, and the break keeps it to one item
        // even if several entries match.
        for(int i=0; i < MyInfo.gNetworkMsgInfoList.Count ; ++i)
        {
            if(MyInfo.gUseKakao)
            {
                for(int j=0;j< MyInfo.gKakaoAppFriendList.Count;++j)
                {
                    if(MyInfo.gKakaoAppFriendList[j].user_id == MyInfo.gNetworkMsgInfoList[i].mSendPlatformUserID)
                    {
                        msgItemObj = (GameObject)GameObject.Instantiate(msgItemPfb);
                        msgItemSc = msgItemObj.GetComponent<TransactionInfoPanelMsgItem>();   
                        AddItem(msgItemObj);
                        break;
                    }
                }
            }
            else
            {
                msgItemObj = (GameObject)GameObject.Instantiate(msgItemPfb);
                msgItemSc = msgItemObj.GetComponent<TransactionInfoPanelMsgItem>();   
                AddItem(msgItemObj);
            }

        }

        // Every item is made active after a rebuild, and Update then hides the completed ones that
        // are outside the visible band.
        for(int i=0;i<msgItemList.Count;++i)
        {
            msgItemList[i].gameObject.SetActive(true);
        }

        gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
    }

    virtual public void InitMsgList()
    {      
        for(int i=0;i< msgItemList.Count;++i)
        {
            // Items are detached before Destroy so the grid stops counting them before a
            // Reposition later in the same frame.
            msgItemList[i].gameObject.transform.parent = null;
            Destroy(msgItemList[i].gameObject);
        }
        msgItemList.Clear();
    }

   virtual public void Main() { }

}
