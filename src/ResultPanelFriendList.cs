/*
 * Fills a result-screen grid with up to five friend entries. SetFriendByRandom first clears the
 * current entries through DelItem. It then picks random players from the network rank list who are
 * listed before the user and whose best record is below the user's recent record, or adds five
 * placeholder entries when the network is off. AddItem parents each instance to the grid and links
 * it back to this list, and the grid is told to Reposition after changes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ResultPanelFriendList : MonoBehaviour
{
    public GameObject gridObj;
    public GameObject itemPfbObj;
    /// <summary>
    /// Holds the entries currently in the grid, in the order they were added. DelItem keeps this
    /// list in step with the scene.
    /// </summary>
    public List<GameObject> friendList = new List<GameObject>();
    public virtual void AddItem(GameObject itemObj)
    {
        // Reparenting first and then resetting local position, scale and rotation places the item
        // at the grid origin with unit scale, ready for the grid's Reposition.
        itemObj.transform.parent = gridObj.transform;
        itemObj.transform.LookAt(gridObj.transform);

        itemObj.transform.localPosition = new Vector3(0, 0, 0);
        itemObj.transform.localScale = new Vector3(1, 1, 1);
        itemObj.transform.localRotation = Quaternion.identity;

        // Gives the item a back-reference to this list.
        itemObj.GetComponent<ResultPanelFriendItem>().friendList = this;
        this.friendList.Add(itemObj);
    }

    public virtual void DelItem(GameObject itemObj)
    {
        // Only the first matching entry is removed and destroyed. An object not in the list is
        // left alone, but Reposition is still sent.
        for (int i = 0; i < friendList.Count; ++i)
        {
            if (friendList[i] == itemObj)
            {
                // Detaching before Destroy takes the item out of the grid at once, since Destroy
                // completes only at the end of the frame.
                itemObj.transform.parent = null;
                Destroy(itemObj);
                friendList.RemoveAt(i);
                break;
            }
        }

        gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
    }

    public virtual void SetFriendByRandom()
    {
        // del all
        for (int i = friendList.Count - 1; i >= 0; --i)
        {
            // The loop walks backwards so that indices stay valid while DelItem removes entries.
            DelItem(friendList[i]);
        }
        friendList.Clear();

        if (MyInfo.gUseNetwork)
        {
            List<RankInfo> listFiter = new List<RankInfo>();
            RankInfo info = null;
            // The scan stops at the user's own entry, so candidates come only from players listed
            // before the user, and the player at rankDownPlayerIndex is skipped.
            for (int i = 0; i < MyInfo.gNetworkRankInfoList.Count; i++)
            {
                if (MyInfo.gNetworkRankInfoList[i].mUserID ==MyInfo.gUserInfo.mUserID)
                {
                    break;
                }
                if(GameResultManager.rankDownPlayerIndex != i)
                {
                    if (MyInfo.gNetworkRankInfoList[i].mBestRecord < MyInfo.gUserInfo.GetRecentRecord())
                    {
                        // Each candidate is copied into a new RankInfo before it is added to the
                        // filter list.
                        info = new RankInfo();
                        info.SetInfo(MyInfo.gNetworkRankInfoList[i]);
                        listFiter.Add(info);
                    }
                }
            }

            int _randomStart = 0;
            GameObject friendItem = null;
            // Picks without repeats, because each chosen candidate is removed. For example, with
            // three candidates the loop adds three items and then stops.
            for (int i = 0; i < 5; i++)
            {
                if(listFiter.Count < 1)
                {
                    break;
                }

                _randomStart = Random.Range(0, listFiter.Count);
                friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
                friendItem.GetComponent<ResultPanelFriendItem>().SetInfo(listFiter[_randomStart]);
                AddItem(friendItem);
                listFiter.RemoveAt(_randomStart);
                
            }
        }
        else
        {
            // Without the network, five identical placeholder entries are created.
            GameObject friendItem;
            friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
            friendItem.GetComponent<ResultPanelFriendItem>().SetInfo("http://images.example/user1.png", 1, 0);
            AddItem(friendItem);

            friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
            friendItem.GetComponent<ResultPanelFriendItem>().SetInfo("http://images.example/user1.png", 1, 0);
            AddItem(friendItem);

            friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
            friendItem.GetComponent<ResultPanelFriendItem>().SetInfo("http://images.example/user1.png", 1, 0);
            AddItem(friendItem);

            friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
            friendItem.GetComponent<ResultPanelFriendItem>().SetInfo("http://images.example/user1.png", 1, 0);
            AddItem(friendItem);

            friendItem = (GameObject)GameObject.Instantiate(itemPfbObj);
            friendItem.GetComponent<ResultPanelFriendItem>().SetInfo("http://images.example/user1.png", 1, 0);
            AddItem(friendItem);
        }

        gridObj.SendMessage("Reposition",SendMessageOptions.DontRequireReceiver);
   }

   virtual public void Main() { }

}
