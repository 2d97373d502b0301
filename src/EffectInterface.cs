/// <summary>
/// One skill or buff result built by BattleControl.GetSkillEffectInfo. Start applies it; Destory takes back what it leaves set.
/// </summary>
public interface EffectInterface
{
    void Start();
    void Destory();
}
