/// <summary>
/// One skill or buff result built by BattleControl.GetSkillEffectInfo. Start applies it,
/// Destory undoes what it can.
/// </summary>
public interface EffectInterface
{
    void Start();
    void Update();
    void Destory();
}
