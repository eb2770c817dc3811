using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes from typed commands, with an empty PlayerPrefs file of its own, and
/// fails a test in which a script threw.
/// </summary>
public abstract class Juego : IDisposable
{
    readonly TextWriter consola = Console.Out;
    readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter Salida = new StringWriter();

    static Juego() => Escenas.Registrar();

    protected void Abrir(string escena)
    {
        Console.SetOut(Salida);
        Host.Start(escena, prefs);
    }

    protected string Run(params string[] comandos) => string.Concat(comandos.Select(Consola.Run));

    protected static GameController GC => Script<GameController>();

    protected static T Script<T>() => Host.Live().Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static GameObject[] Con(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected int Veces(string linea) => Salida.ToString().Split('\n').Count(l => l.Trim() == linea);

    /// <summary>A press at world A, a drag to world B and a release.</summary>
    protected string Trazar(float ax, float ay, float bx, float by) =>
        Run(FormattableString.Invariant($"down {270 + ax * 96} {480 + ay * 96}"), FormattableString.Invariant($"move {270 + bx * 96} {480 + by * 96}"), "up");

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected void Hasta(Func<bool> condicion, float segundos)
    {
        for (float t = 0; t < segundos && !condicion(); t += Host.Step)
            Host.Frame();
        Assert.True(condicion());
    }

    /// <summary>Wins the opening round, then leads the next ball away from the new portal.</summary>
    protected void PerderTrasGanar()
    {
        Abrir("Preload");
        Hasta(() => Host.Scene == "SampleScene" && GC.JuegosGanados == 1 && Con("PortalBlue").Length == 1, 3);
        float lado = Math.Sign(Con("PortalBlue")[0].transform.position.x) | 1;
        Trazar(0.5f * lado, 4, -2.6f * lado, 3);
        Hasta(() => GC.GAMEOVER, 6);
        Run("wait 0.04");
    }

    public void Dispose()
    {
        Console.SetOut(consola);
        File.Delete(prefs);
        Assert.DoesNotContain("error:", Salida.ToString());
    }
}
