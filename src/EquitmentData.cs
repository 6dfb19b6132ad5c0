using System.Collections.Generic;

/// <summary>
/// A weapon or an armour: its stat is baseprops[0] plus inc_props[0] a level above the first.
/// </summary>
public class EquitmentData : ItemsData
{
    public int levelmax;
    public string desc;
    public List<Prop> baseprops;
    public List<Prop> inc_props;

    public class Prop
    {
        public int PropValue;
    }
}
