/// <summary>
/// Fixed horizontal and vertical radii that EnemyHint scales its marker position by.
/// </summary>
public class EnemyHintRange
{
    //ui 计算
    public const float RangX = 300;
    public const float RangY = 300;
}
