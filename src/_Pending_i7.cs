// Temporary: declarations owned by branch i8, i9, i10, i11; deleted when that branch is merged.

public class VipController : IController
{
    public static VipController getInstance() { return new VipController(); }
    public void InitUI() { }
}

public class GiftShoppingController : IController
{
    public static GiftShoppingController getInstance() { return new GiftShoppingController(); }
    public void SetGiftShopTab(int id) { }
    public void InitUI() { }
}

public class SigninController : IController
{
    public static SigninController getInstance() { return new SigninController(); }
    public void InitUI() { }
}

public class TeamFormationController : IController
{
    public static TeamFormationController getInstance() { return new TeamFormationController(); }
    public void InitUI() { }
}

public class HeroInfoController : IController
{
    public static HeroInfoController getInstance() { return new HeroInfoController(); }
    public void SetGetInType(int type) { }
    public void InitUI() { }
}
