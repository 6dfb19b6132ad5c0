/// <summary>
/// A popup whose own class is not in this code: it opens as a default popup that closes on its mask.
/// </summary>
public class DefaultPopupController : DefaultScreenController
{
    public override bool GetPop()
    {
        return true;
    }

    public override int GetPopEffect()
    {
        return 1;
    }
}
