/*
 * Holds only a flag and a text, with no behaviour.
 */
using UnityEngine;

public class AppearText : MonoBehaviour
{
    public bool appearText;
    public string text;
}
