/*
 * Holds string constants that name easing curves, and each value is the same text as its field
 * name. The class has no methods or state.
 */
using UnityEngine;

public class EaseiTween
{
    /// <summary>
    /// Names the quadratic ease-in curve: slow at the start and speeding up toward the end.
    /// </summary>
    public const string easeInQuad = "easeInQuad";

    /// <summary>
    /// Names the quadratic ease-out curve, the mirror of easeInQuad: fast at the start and slowing
    /// toward the end.
    /// </summary>
    public const string easeOutQuad = "easeOutQuad";

    /// <summary>
    //  物体运动开始慢，然后在指定的持续时间内加速,然后减慢
    /// </summary>
    public const string easeInOutQuad = "easeInOutQuad";

    /// <summary>
    //  EaseInCubic：开始是慢然后在指定的持续时间内稳定增加的速度变化
    /// </summary>
    public const string easeInCubic = "easeInCubic";

    /// <summary>
    /// Cubic ease-out: a sharper slow-down than easeOutQuad.
    /// </summary>
    public const string easeOutCubic = "easeOutCubic";

    /// <summary>
    //  EaseInOutCubic：物体沿着S型曲线移动
    /// </summary>
    public const string easeInOutCubic = "easeInOutCubic";

    /// <summary>
    /// The Quart and Quint names follow the same in, out and in-out pattern with fourth and fifth
    /// powers, so each step gives a steeper curve.
    /// </summary>
    public const string easeInQuart = "easeInQuart";

    public const string easeOutQuart = "easeOutQuart";

    public const string easeInOutQuart = "easeInOutQuart";

    public const string easeInQuint = "easeInQuint";

    public const string easeOutQuint = "easeOutQuint";

    /// <summary>
    //  EaseInOutQuint：物体沿着S型曲线移动，速度的五次方
    /// </summary>
    public const string easeInOutQuint = "easeInOutQuint";

    /// <summary>
    //  EaseInSine：开始是慢的，然后趋于稳定持续时间内，正弦曲线
    /// </summary>
    public const string easeInSine = "easeInSine";

    public const string easeOutSine = "easeOutSine";

    /// <summary>
    //  EaseInOutSine：物体沿着S型曲线运动时，正弦曲线
    /// </summary>
    public const string easeInOutSine = "easeInOutSine";

    /// <summary>
    //  EaseInExpo：开始是缓慢的，然后在指定的持续时间内稳定成数量的增加
    /// </summary>
    public const string easeInExpo = "easeInExpo";

    /// <summary>
    /// Expo and Circ names follow the same in, out and in-out pattern with exponential and circular
    /// curves.
    /// </summary>
    public const string easeOutExpo = "easeOutExpo";
    public const string easeInCirc = "easeInCirc";
    public const string easeOutCirc = "easeOutCirc";
    public const string easeInOutCirc = "easeInOutCirc";
    public const string easeInOutExpo = "easeInOutExpo";

    /// <summary>
    /// Names a constant rate of change with no easing.
    /// </summary>
    public const string linear = "linear";

    /// <summary>
    //  spring：从当前值移动到目标值的spring动作
    /// </summary>
    public const string spring = "spring";
    /// <summary>
    /// Bounce, the Back variants and elastic name curves that overshoot or rebound around the
    /// target value.
    /// </summary>
    public const string bounce = "bounce";
    public const string easeInBack = "easeInBack";
    public const string easeOutBack = "easeOutBack";
    public const string easeInOutBack = "easeInOutBack";
    public const string elastic = "elastic";

    /// <summary>
    //  punch：摇摆的震动然后归于零，通常用于GUI元素而不是相机或角色
    /// </summary>
    public const string punch = "punch";
}
