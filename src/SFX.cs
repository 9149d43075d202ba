/// <summary>
/// Lists eleven sound effects, numbered 0 to 10, for passing to AudioManager's PlaySFX.
/// </summary>
public enum SFX
{
    Select = 0,
    Back = 1,
    SelectSoft = 2,
    JingleMiss = 3,
    JingleWin = 4,
    FailedPurchase = 5,
    SuccessfulPurchase = 6,
    Whoosh = 7,
    Place = 8,
    Pop = 9,
    Goal = 10,
}
