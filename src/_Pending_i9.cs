// Temporary: declarations owned by branch i7; deleted when that branch is merged.
public class UITop : UIBase
{
}

public class PropDetailController
{
    public static PropDetailController getInstance() { return new PropDetailController(); }
    public void SetType(int type) { }
    public void SetData(int data) { }
    public void InitUi() { }
}

public class EquitmentDetailController
{
    public static EquitmentDetailController getInstance() { return new EquitmentDetailController(); }
    public void SetType(int type) { }
    public void SetData(int data) { }
    public void InitUi() { }
}

public class HeroDetailController
{
    public static HeroDetailController getInstance() { return new HeroDetailController(); }
    public void SetType(int type) { }
    public void SetData(int data) { }
    public void InitUi() { }
}
