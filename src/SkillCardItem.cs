/*
 * Declares the integer codes for formation card types and a plain holder for a card's display
 * fields.
 */
using UnityEngine;


public class FormationCardType
{
    public const int MainHero = 1;//主将
    public const int Partner = 2;//伙伴
    public const int Baby = 3;//精灵
    public const int Weapon=4;//武器
}

public class FormationCardData
{
    public string picpath;
    public int starnum;
    public string name;
    public int level;
    public int power;
}
