using UnityEngine;

/// <summary>
/// Hands boosters bought in the in-game shop to the item buttons, whose Lucky* methods add them,
/// save them and count the label up.
/// </summary>
public class DialogCall : MonoBehaviour
{
    public static DialogCall instanceDialogCall = null;

    void Awake()
    {
        instanceDialogCall = this;
    }

    public void RewardShopTangMeat(int meat)
    {
        if (EachItem.instanceEI != null)
        {
            EachItem.instanceEI.LuckyTangMeat(meat);
        }
    }
    public void RewardShopTangtLigh(int ligh)
    {
        if (EachItem.instanceEI != null)
        {
            EachItem.instanceEI.LuckyTangtLigh(ligh);
        }
    }
    public void RewardShopTangtBomb(int bomb)
    {
        if (EachItem.instanceEI != null)
        {
            EachItem.instanceEI.LuckyTangtBomb(bomb);
        }
    }
}
