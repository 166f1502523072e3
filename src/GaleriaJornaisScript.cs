/*
 * Keeps the gallery buttons and a detail panel for photographed items. PhotoThaker calls
 * alteraImagem after each capture, and the string objectQual decides whether the captured texture
 * goes onto button 1 or button 2 and marks that button as taken. onClickButton then copies a
 * clicked button's name, description and image into the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaleriaJornaisScript : MonoBehaviour
{
    /// <summary>
    /// Only "sacola" and "garrafa" are matched; any other value leaves every button unchanged.
    /// </summary>
    public string objectQual;

    public GameObject botao_1;
    public bool botao_1_tirou;

    public GameObject botao_2;
    public bool botao_2_tirou;

    public GameObject botao_3;
    public GameObject botao_4;
    public GameObject botao_5;
    public GameObject botao_6;
    public GameObject botao_7;
    public GameObject botao_8;
    public GameObject botao_9;
    public GameObject botao_10;
    public GameObject botao_11;
    public GameObject botao_12;
    public GameObject botao_13;
    public GameObject botao_14;
    public GameObject botao_15;
    public GameObject botao_16;

    public RawImage Foto;
    public Text Descricao;
    public Text Nome;


    public void alteraImagem(Texture2D imagem)
    {
        if (objectQual == "sacola")
        {
            botao_1_tirou = true;
            // Apply uploads the pixels that ReadPixels wrote on the CPU side so the texture shows
            // them.
            imagem.Apply();
            // A Texture2D is a reference, and PhotoThaker passes the same screenShot texture on
            // each capture, so later captures also show on this button.
            botao_1.GetComponent<RawImage>().texture = imagem;
        }
        if(objectQual == "garrafa")
        {
            botao_2_tirou = true;
            imagem.Apply();
            botao_2.GetComponent<RawImage>().texture = imagem;
        }
    }

    /// <summary>
    /// A click changes nothing until at least one button is taken; the second block repeats the
    /// same copy. The clicked object needs both botaoScript and RawImage.
    /// </summary>
    public void onClickButton(GameObject botao)
    {
        if(botao_1_tirou == true)
        {
            Nome.text = botao.GetComponent<botaoScript>().nome;
            Descricao.text = botao.GetComponent<botaoScript>().descricao;
            Foto.texture = botao.GetComponent<RawImage>().texture;
        }

        if (botao_2_tirou == true)
        {
            Nome.text = botao.GetComponent<botaoScript>().nome;
            Descricao.text = botao.GetComponent<botaoScript>().descricao;
            Foto.texture = botao.GetComponent<RawImage>().texture;
        }
    }



}
