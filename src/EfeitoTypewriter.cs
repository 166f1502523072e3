using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Types a line into a label letter by letter, velocidade letters a second.
/// </summary>
public class EfeitoTypewriter : MonoBehaviour
{
    [SerializeField] private float velocidade = 50f;
    public bool toca1;
    AudioSource som;

    void Start()
    {
        som = GetComponent<AudioSource>();
    }

    /// <summary>
    /// toca1 latches the line's sound: it plays once while toca1 is false.
    /// </summary>
    public Coroutine Run(string textoDigitar, TMP_Text textLabel)
    {
        if (toca1 == false)
        {
            som.Play();
            toca1 = true;
        }
        return StartCoroutine(Digitar(textoDigitar, textLabel));
    }

    private IEnumerator Digitar(string textoDigitar, TMP_Text textLabel)
    {
        float tempo = 0;
        int letras = 0;
        while (letras < textoDigitar.Length)
        {
            tempo += Time.deltaTime * velocidade;
            letras = (int)Mathf.Clamp(tempo, 0, textoDigitar.Length);
            textLabel.text = textoDigitar.Substring(0, letras);
            yield return null;
        }
        textLabel.text = textoDigitar;
    }
}
