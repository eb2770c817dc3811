/*
 * Checks the stroke, drawing-area, round and shop rules one case at a time, opening a scene
 * through Juego and reading the drawn Linea objects, GameController fields, printed sound lines
 * and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class Reglas : Juego
{
    int Puntos() => Con("Linea").Single().GetComponent<EdgeCollider2D>().points.Length;

    [Fact]
    public void AStrokeTakesPointsOverATenthApartForHalfASecond()
    {
        Abrir("Preload");
        // At 96 pixels a unit, 105 lies about 0.05 units from the press and adds nothing, while
        // 115 lies about 0.16 units away and adds one; the move to 200 comes at 0.4 s and counts,
        // the move to 300 at 0.5 s does not.
        Run("wait 0.1", "down 100 700", "move 105 700", "move 115 700");
        Assert.Equal(3, Puntos());
        Run("wait 0.4", "move 200 700");
        Assert.Equal(4, Puntos());
        Run("wait 0.1", "move 300 700");
        Assert.Equal(4, Puntos());
    }

    [Fact]
    public void TheBottomFifthIsClosedWhileRestrictedAndTheTopRightCornerAlways()
    {
        Abrir("Preload");
        // Screen y 150 is in the bottom fifth and 520, 940 is in the top right corner.
        Run("wait 0.1", "down 270 150", "up", "down 520 940", "up");
        Assert.Empty(Con("Linea"));
        Run("down 20 940", "up", "down 520 500", "up");
        Assert.Equal(2, Con("Linea").Length);

        PerderTrasGanar();
        Run("click PlayAgain", "wait 0.1", "down 520 940", "up");
        Assert.Empty(Con("Linea"));
        Run("down 270 150", "up");
        Assert.Single(Con("Linea"));
    }

    [Fact]
    public void NothingIsDrawnWhilePausedOrAfterGameOver()
    {
        Abrir("Preload");
        Run("wait 0.04");
        Hasta(() => GC.PauseBO.activeSelf, 3);
        Run("click Pause");
        Trazar(-1, 2, 1, 2);
        Assert.Empty(Con("Linea"));

        PerderTrasGanar();
        Trazar(-1, 2, 1, 2);
        // The one line is the stroke PerderTrasGanar drew before the game ended.
        Assert.Single(Con("Linea"));
    }

    [Theory]
    [InlineData(1, 1, 1, 0)]
    [InlineData(2, 2, 1, 0)]
    [InlineData(4, 2, 1, 0)]
    [InlineData(5, 2, 2, 1)]
    public void TwoBallsFromTheThirdWinASecondPortalAndARedBallFromTheSixth(int ganados, int bolas, int portales, int rojas)
    {
        Abrir("Preload");
        Run("wait 0.04");
        GC.JuegosGanados = ganados;
        // The opening ball lifts the wins by one, so row 5, 2, 2, 1 checks the sixth win.
        Hasta(() => GC.JuegosGanados == ganados + 1 && Con("PortalBlue").Length == portales, 3);
        Run("wait 1");
        Assert.Equal((bolas, rojas), (Con("BallBlue").Length, Con("RedBall").Length));
        Assert.Equal(bolas, GC.BDCT);
        var p = Con("PortalBlue").Select(o => o.transform.position).ToArray();
        Assert.True(portales == 1 || Vector3.Distance(p[0], p[1]) >= 3.5f);
    }

    [Theory]
    [InlineData("Linea5", "Buy5", 100)]
    [InlineData("Bola3", "Buy11", 150)]
    [InlineData("Bola4", "Buy12", 200)]
    public void AnItemIsBoughtWithExactlyItsPriceAndRefusedWithOneLess(string boton, string clave, int precio)
    {
        Abrir("Shop");
        PlayerPrefs.SetInt("Puntaje", precio - 1);
        Run("wait 0.04", "click " + boton);
        Assert.Equal((1, 0, precio - 1), (Veces("sound: NOComprar"), PlayerPrefs.GetInt(clave), PlayerPrefs.GetInt("Puntaje")));

        Abrir("Shop");
        PlayerPrefs.SetInt("Puntaje", precio);
        Run("wait 0.04", "click " + boton);
        // Salida keeps the output of the first Abrir, so a count still at 1 means the exact price
        // gave no refusal sound.
        Assert.Equal((1, 1, 0), (Veces("sound: NOComprar"), PlayerPrefs.GetInt(clave), PlayerPrefs.GetInt("Puntaje")));
        Assert.Equal(0, PlayerPrefs.GetInt("Buy2"));
    }
}
