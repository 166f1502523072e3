using UnityEngine;

/// <summary>
/// Dialogue asset holding the lines, created from the Dialogo/DialogoObjeto asset menu.
/// </summary>
[CreateAssetMenu(menuName = "Dialogo/DialogoObjeto")]
public class DialogoObejto : ScriptableObject
{
    [SerializeField][TextArea] private string[] dialogo;

    public string[] Dialogo => dialogo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
