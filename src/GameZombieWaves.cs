/*
 * Publishes this component's wave config asset through a static instance set in Awake; reads
 * before that find null.
 */
using UnityEngine;

public class GameZombieWaves : MonoBehaviour
{
    [SerializeField]
    public GameWavesConfig cofig;
    public static GameZombieWaves instance;
    private static GameZombieWaves Instance
    {
        get
        {
            return instance;
        }
    }
    public void Awake()
    {
        instance = this;
    }
}
