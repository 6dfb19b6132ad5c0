/// <summary>
/// What HeroInfoController.getHerodata hands back; the grow-up page reads nothing from it.
/// </summary>
public class HerobackData
{
}
