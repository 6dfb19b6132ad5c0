// Temporary: declarations owned by branch i8, i9, i10, i11; deleted when that branch is merged.

public class CarbonController : IController
{
    public static CarbonController getInstance() { return new CarbonController(); }
    public void InitUI() { }
}
