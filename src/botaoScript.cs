/*
 * Holds two public strings, descricao and nome, with no behaviour of its own.
 */
using UnityEngine;

public class botaoScript : MonoBehaviour
{
    public string descricao;
    public string nome;


}
