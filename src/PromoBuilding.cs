/*
 * Redeems the promo code saved under "ValidatedPromoCode" when construction starts, deleting the
 * saved code on success or cancellation and keeping it when redemption fails.
 */
using UnityEngine;
public class PromoBuilding : BaseBuilding
{
    public override void StartConstruct()
    {
        base.StartConstruct();
        ServerInterface.Instance.RedeemPromoCode(PlayerPrefs.GetString("ValidatedPromoCode"), OnPromoCodeRedeemed, OnPromoCodeRedeemFail);
    }

    public override void CancelBuilding()
    {
        base.CancelBuilding();
        PlayerPrefs.DeleteKey("ValidatedPromoCode");
    }

    private void OnPromoCodeRedeemed()
    {
        PlayerPrefs.DeleteKey("ValidatedPromoCode");
    }

    private void OnPromoCodeRedeemFail(string error)
    {
    }
}
