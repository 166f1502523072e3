using UnityEngine;

/// <summary>
/// Plays a sound by the name of its AudioSource. A name it lacks plays nothing.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public AudioSource[] sons;

    public void Play(string nome)
    {
        foreach (AudioSource som in sons)
        {
            if (som.name == nome)
            {
                som.Play();
                return;
            }
        }
    }
}
