// Starts the game with the menu scene, then runs one typed command a line (see README.md) until
// the input ends or the game quits.
using System;

Host.start();
string line;
while (!UnityEngine.Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(Host.command(line));
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
