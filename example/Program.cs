using System;
using UnityEngine;

// The start: builds the table, runs the first frame, then takes one command a line until the end of
// input or until the game quits.
Scena.Izgradi();
string linija;
while (!Application.quitRequested && (linija = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + linija);
    Scena.Izvrsi(linija);
}
