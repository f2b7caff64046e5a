/*
 * Shows a message label and activates the panel if it is hidden. SetMsg stops the label's
 * Animation component; SetMsgWithAnimation sets the text the same way and then plays it.
 */
using UnityEngine;

[System.Serializable]
public class InitializeMsgPanel : MonoBehaviour {

    public UILabel msgLabel;
    virtual public void SetMsg(string msg)
    {
        if(!gameObject.activeSelf)
            gameObject.SetActive(true);

        msgLabel.text = msg;
        ((Animation)msgLabel.GetComponent(typeof(Animation))).Stop();
    }

    virtual public void SetMsgWithAnimation(string msg)
    {
        SetMsg(msg);
        ((Animation)msgLabel.GetComponent(typeof(Animation))).Play();
    }

   virtual public void Main() { }

}
