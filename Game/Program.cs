// The host's part: builds the scene, then plays one frame for each line typed and prints the screen.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Console.OutputEncoding = System.Text.Encoding.UTF8;
Cena cena = new Cena();
string linha;
while (!Host.quit && (linha = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + linha);
    Console.Write(cena.Jogar(linha));
}
