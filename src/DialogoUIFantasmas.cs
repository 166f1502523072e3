/*
 * Shows the lines of a DialogoObejto asset one at a time. MostrarDialogo opens the box and starts
 * a coroutine that types each line through the sibling EfeitoTypewriter, shows the espaco prompt,
 * and waits for Space before the next line. After the last line the box is closed and cleared. The
 * public dialogo flag stays true for the whole run.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogoUIFantasmas : MonoBehaviour
{
    [SerializeField] private GameObject caixaDialogo;
    [SerializeField] private TMP_Text textLabel;
    [SerializeField] private DialogoObejto testeDialogo;
    public bool dialogo;
    EfeitoTypewriter efeitoTypewriter;
    public Image espaco;
    // Start is called before the first frame update
    void Start()
    {
        efeitoTypewriter = GetComponent<EfeitoTypewriter>();
        // The box starts closed, so it stays hidden and dialogo stays false until MostrarDialogo
        // is called.
        FecharDialogo();
    }
    public void MostrarDialogo(DialogoObejto dialigoObjeto)
    {
        dialogo = true;
        caixaDialogo.SetActive(true);
        StartCoroutine(PassarDialogo(dialigoObjeto));
    }

    private IEnumerator PassarDialogo(DialogoObejto dialogoObjeto)
    {
        // An asset with an empty Dialogo array skips the loop and closes the box at once.
        foreach (var text in dialogoObjeto.Dialogo)
        {
            // toca1 is cleared while a line types and set again after Space is pressed; how it is
            // used lives in EfeitoTypewriter.
            efeitoTypewriter.toca1 = false;
            yield return efeitoTypewriter.Run(text, textLabel);
            espaco.enabled = true;
            // This is checked once per frame only after typing ends, so a Space press made while
            // the line is still typing does not advance it.
            yield return new WaitUntil(() => Input.GetKeyDown(KeyCode.Space));
            espaco.enabled = false;
            efeitoTypewriter.toca1 = true;
        }
        FecharDialogo();
    }

    private void FecharDialogo()
    {
        dialogo = false;
        caixaDialogo.SetActive(false);
        textLabel.text = string.Empty;
    }


}
