/// <summary>
/// One skill or buff result built by BattleControl.GetSkillEffectInfo. Start applies it.
/// </summary>
public interface EffectInterface
{
    void Start();
}
