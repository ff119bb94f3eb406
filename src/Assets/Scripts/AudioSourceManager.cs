/*
 * Keeps one AudioSourceManager alive across scene loads: the first instance becomes share and
 * persists, and any later copy destroys its own GameObject in Awake.
 */
using UnityEngine;

public class AudioSourceManager : MonoBehaviour
{
    public static AudioSourceManager share { get; private set; }

    void Awake()
    {
        if (share == null)
        {
            share = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
