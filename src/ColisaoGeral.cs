using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it adds no logic beyond the component itself.
/// </summary>
public class ColisaoGeral : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
