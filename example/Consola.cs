using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Takes the player's input as typed commands and prints what the screen would show.
/// </summary>
public static class Consola
{
    public const string Ayuda = "commands: wait S | down X Y | move X Y | up | touch began|moved|ended X Y | click NAME | # comment";

    /// <summary>Runs one command and returns the screen after it, or a short error.</summary>
    public static string Run(string linea)
    {
        var w = linea.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return "";
        try
        {
            switch (w[0])
            {
                case "wait":
                    for (int i = (int)Math.Round(Numero(w[1]) / Host.Step); i > 0; i--)
                        Host.Frame();
                    break;
                case "down":
                case "move":
                case "up":
                    Host.Mouse(w[0] == "down" || (w[0] == "move" && Input.GetMouseButton(0)), w[0] == "up" ? Input.mousePosition : Punto(w, 1));
                    Host.Frame();
                    break;
                case "touch":
                    Host.Touch(Enum.Parse<TouchPhase>(w[1], true), Punto(w, 2));
                    Host.Frame();
                    break;
                case "click":
                    if (!Host.Click(w[1]))
                        return $"no button {w[1]} shown and enabled to click\n";
                    break;
                default:
                    return $"unknown command: {linea.Trim()}\n{Ayuda}\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            return $"bad command: {linea.Trim()}\n{Ayuda}\n";
        }
        return Pantalla();
    }

    public static string Pantalla()
    {
        var vivos = Host.Live().ToList();
        var s = new StringBuilder($"-- {Host.Scene} {Host.Clock:0.00}s{(Time.timeScale == 0 ? " (paused)" : "")}\n");
        Fila(s, "texts", vivos.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => $"{t.gameObject.name} {t.text}"));
        Fila(s, "buttons", vivos.Select(o => o.GetComponent<Button>()).Where(b => b != null).Select(b => b.gameObject.name + (b.interactable ? "" : " (disabled)")));
        Fila(s, "shown", Escenas.Mostrados.Where(m => vivos.Contains(m.Key)).Select(m => m.Key.name + (m.Value ? " " + Px(m.Key.transform.position) : "")));
        Fila(s, "portals", Con(vivos, "PortalBlue").Select(o => $"{o.name} {Px(o.transform.position)} scale {o.transform.localScale.x:0.0}"));
        Fila(s, "balls", Con(vivos, "BallBlue").Select(o => Px(o.transform.position)));
        Fila(s, "red balls", Con(vivos, "RedBall").Select(o => Px(o.transform.position) + (o.GetComponentInChildren<RedBallController>().AnimO.activeSelf ? " exploded" : "")));
        Fila(s, "lines", Con(vivos, "Linea").Select(o => Trazo(o)));
        int luces = Con(vivos, "Light").Count(), particulas = Con(vivos, "Pargen").Count();
        if (luces + particulas > 0)
            s.Append($"lights {luces}, particles {particulas}\n");
        return s.ToString();
    }

    static string Trazo(GameObject linea)
    {
        var puntos = linea.GetComponent<EdgeCollider2D>().points;
        Vector2 origen = linea.transform.position;
        return puntos.Length == 0 ? linea.name : $"{linea.name} {puntos.Length} points {Px(origen + puntos[0])}-{Px(origen + puntos[puntos.Length - 1])}";
    }

    static System.Collections.Generic.IEnumerable<GameObject> Con(System.Collections.Generic.List<GameObject> vivos, string tag) => vivos.Where(o => o.tag == tag);

    static void Fila(StringBuilder s, string titulo, System.Collections.Generic.IEnumerable<string> cosas)
    {
        if (cosas.Any())
            s.Append(titulo).Append(": ").Append(string.Join(", ", cosas)).Append('\n');
    }

    /// <summary>A world position as screen pixels, origin bottom left.</summary>
    public static string Px(Vector2 p)
    {
        var m = Camera.main;
        float unit = Screen.height / (m.orthographicSize * 2);
        return $"({Math.Round(Screen.width / 2f + (p.x - m.transform.position.x) * unit)},{Math.Round(Screen.height / 2f + (p.y - m.transform.position.y) * unit)})";
    }

    static float Numero(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static Vector2 Punto(string[] w, int i) => new Vector2(Numero(w[i]), Numero(w[i + 1]));
}
