/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad in Start.
 */
using UnityEngine;

public class UnDestroy : MonoBehaviour
{
    public UnDestroy()
    {
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
