/// <summary>
/// Holds one fixed vertical offset constant for the fight scene.
/// </summary>
public class FightSceneDefine
{
    //y轴偏移
    public const float YOffset = 6.75f;
}
