using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scenes, runs the frames and plays them from typed commands,
/// one a line, printing the screen after each. PlayerPrefs last in playerprefs.txt.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string escena = args.Length > 0 ? args[0] : "Preload";
        Escenas.Registrar();
        try
        {
            Host.Start(escena, "playerprefs.txt");
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            Console.WriteLine($"unknown scene {escena}: one of Preload, SampleScene, Shop, DrawLine2, DrawLineMass");
            return;
        }
        Console.WriteLine(Consola.Ayuda);
        Console.Write(Consola.Pantalla());
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            if (!linea.TrimStart().StartsWith("#") && linea.Trim() != "")
                Console.WriteLine("> " + linea.Trim());
            Console.Write(Consola.Run(linea));
        }
    }
}
