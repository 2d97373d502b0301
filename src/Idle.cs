/// <summary>
/// Idle state 1 loops IdleAction and, on each update, adds to the tower's pre-attack timer.
/// </summary>
[MainState(1)]
public class Idle : IBase
{
    private PlayerBase player;

    public Idle(PlayerBase player)
    {
        this.player = player;
    }
    public int GetInstanceID()
    {
        return 1;
    }

    public void OnEnter(object param1)
    {
        
        if (player.skeletonAnimation != null)
        {
            player.ClearSpineAnimationCah();
            player.skeletonAnimation.state.SetAnimation(0, "IdleAction", true);
        }
    }

    public void OnExit(IBase nextState, object param1, object param2)
    {

    }

    public void OnUpdate()
    {
       
        // The timer grows until it reaches attribute 1, so it can overshoot by one frame: with a
        // limit of 1, 0.99 plus 0.02 stops at 1.01.
        if (player.PreAttactTime < player.towerInfo.DicAttribute[1])
            player.PreAttactTime += UnityEngine.Time.deltaTime;
    }
}
