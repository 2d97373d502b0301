/*
 * Reduces the remaining uses of the buff with the given id on the owning unit and on the shooting
 * object, whichever are present. times is optional and stays 0 when its string is empty, while Id
 * must parse as an integer.
 */
using UnityEngine;


public class BuffCutDown : EffectInterface {
    private int Id;
    private PlayerBase player;
    private Shooting shooting;
    private int times;

	public BuffCutDown(PlayerBase player,Shooting shooting ,string Id,string times)
    {
        this.player = player;
        this.shooting = shooting;
        this.Id = int.Parse( Id);
        if (!string.IsNullOrEmpty(times))
        {
            this.times = int.Parse(times);
        }
    }
    public void Start()
    {
        Debug.Log("_____________buffCutDowm:" + (player != null ? player.name : null));
        if (player != null)
        {
            player.CutDownBuffTime(Id, times);
        }
        if(shooting != null)
        {
            shooting.CutDownBuffTime(Id,times);
        }
    }

    public void Start(BuffRule buffRule)
    {
    }

    public void Update()
    {
        
        
    }

    public void Destory()
    {
    }
}
