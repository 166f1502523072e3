using UnityEngine;

/// <summary>
/// Holds a camera reference set in the Inspector and has no per-frame behaviour.
/// </summary>
public class ChangeCamera : MonoBehaviour
{
    public Camera maincamera;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
