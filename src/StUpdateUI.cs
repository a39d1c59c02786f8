/// <summary>
/// Adds zero credits and zero experience, which refreshes the labels without saving.
/// </summary>
public static class StUpdateUI 
{

    public static void UpdateUI()
    {
        StPlayer.AddCredits(CreditType.Money, 0);
        StPlayer.AddCredits(CreditType.Cristal, 0);
        StPlayer.AddExp(0);
    }

}
