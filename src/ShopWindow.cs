/*
 * Reports bought currency packs and failed purchases to Unity's debug log.
 */
using UnityEngine;

public static class ShopWindow
{
    public static void PackBuyed(PlayerInfo.Param currency)
    {
        Debug.Log("Pack bought: " + currency);
    }

    public static void PackFail()
    {
        Debug.Log("Purchase failed");
    }
}
