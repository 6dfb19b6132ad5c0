/// <summary>
/// Per-frame hook for the fight UI: Start marks it started, and each Update runs the base update
/// and then advances FightHeroController.
/// </summary>
public class UIFightMono : IMonoBase
{
    public UIFightMono()
    {

    }
    public void Init()
    {
    }

    public override void Awake()
    {
    }

    public override void Start()
    {
        Started = true;
    }

    public override void Update()
    {
        base.Update();
        FightHeroController.getInstance().OnUpdate();
    }

    public override void OnDestroy()
    {
    }
}
