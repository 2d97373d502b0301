/*
 * An effect whose constructor and all of its EffectInterface methods are empty, so starting or
 * updating it changes nothing.
 */
using UnityEngine;

public class HaloEffect : EffectInterface
{
    public HaloEffect()
    {
    }
    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Destory()
    {
    }

    public void Start(BuffRule buffRule)
    {
    }
}
