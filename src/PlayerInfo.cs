/// <summary>
/// Player values a currency pack reports to ShopWindow when bought.
/// </summary>
public static class PlayerInfo
{
    public enum Param
    {
        Money,
        PremiumMoney,
        CurrentFuel
    }
}
