/*
 * Plays a level-up effect. On enable it restarts every child EffectTimer, then checks them each
 * frame and hides its own object once all have returned to the none state.
 */
using UnityEngine;

[System.Serializable]
public class CharViewPanelEffectLevelUp : MonoBehaviour
{
    
    public bool effectState;
    
    virtual public void Start()
    {
    }
    virtual public void OnEnable()
    {        
        Component[] effectTimer = GetComponentsInChildren(typeof(EffectTimer));

        EffectTimer instEffectTimer = null;


        for(int i=0; i<effectTimer.Length; ++i)
        {
            instEffectTimer = (EffectTimer)effectTimer[i];
            instEffectTimer.Start();
        }
        // Arms the per-frame check in Update, which clears this flag just before the object
        // deactivates itself.
        effectState =true;
    }
    virtual public void Update()
    {
        
        if(true==effectState)
        {
            Component[] effectTimer = GetComponentsInChildren(typeof(EffectTimer));

            EffectTimer instEffectTimer = null;


            for(int i=0; i<effectTimer.Length; ++i)
            {
                instEffectTimer = (EffectTimer)effectTimer[i];
                // One timer still running is enough to wait another frame. Deactivation happens
                // only when all timers report eS_None, and also when there are no child timers.
                if(false == eEffectState.eS_None.Equals(instEffectTimer.state))
                    return;
            }

            effectState = false;
            gameObject.SetActive(false);
        }
    }

   virtual public void Main() { }

}
