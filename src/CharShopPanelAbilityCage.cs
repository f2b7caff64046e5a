/*
 * Shows attack power and attack speed on the child UIGageBar components, the first with no
 * decimals and the second with one; bullet count is accepted but not drawn. The last two values
 * are kept so OnEnable can redraw them when the object is enabled again.
 */
using UnityEngine;

[System.Serializable]
public class CharShopPanelAbilityCage : MonoBehaviour
{
    [HideInInspector]
    public float localAttackPower;
    [HideInInspector]
    public float localAttackSpeed;

    public void OnEnable()
    {
        SetInfo(localAttackPower, localAttackSpeed, 0.0f);
    }

    public void SetInfo(float attackPower, float attackSpeed, float bulletCnt)
    {
        localAttackPower = attackPower;
        localAttackSpeed = attackSpeed;

        UIGageBar[] gageBars = gameObject.GetComponentsInChildren<UIGageBar>();
        UIGageBar gageBar = null;
        for (int i = 0; i < gageBars.Length; i++)
        {
            gageBar = gageBars[i];
            // Bars are matched by their order from GetComponentsInChildren, and any bar after the
            // second is left unchanged.
            switch (i)
            {
                case 0:
                    gageBar.SetValue(attackPower);
                    gageBar.SetDecimalPoint(0);
                    break;
                case 1:
                    gageBar.SetValue(attackSpeed);
                    gageBar.SetDecimalPoint(1);
                    break;
            }
        }
    }
}
