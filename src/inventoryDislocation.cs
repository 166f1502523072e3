/*
 * Slides this object along its local x axis to one of the preset positions x1, x2 or x3, starting
 * at x1.
 */
using UnityEngine;

public class inventoryDislocation : MonoBehaviour
{
    public float x1;
    public float x2;
    public float x3;
    public float x4;

    // Start is called before the first frame update
    void Start()
    {
        transform.localPosition = new Vector3(x1, 0f, 0f);  
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void move1()
    {
        // Each move finds the AudioControl in the scene and plays BotoesGaleria before
        // repositioning; y and z are always reset to 0.
        FindObjectOfType<AudioControl>().Play("BotoesGaleria");
        transform.localPosition = new Vector3 (x1, 0f, 0f);
    }

    public void move2()
    {
        FindObjectOfType<AudioControl>().Play("BotoesGaleria");
        transform.localPosition = new Vector3 (x2, 0f, 0f);
    }
    public void move3()
    {
        FindObjectOfType<AudioControl>().Play("BotoesGaleria");
        transform.localPosition = new Vector3 (x3, 0f, 0f);
    }
}
