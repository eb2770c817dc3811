/*
 * Drives each job end to end through Juego. A test opens a scene and steers it with typed presses,
 * drags, clicks and waits, or by setting GameController fields and PlayerPrefs directly. It then
 * checks tagged objects, on-screen texts, printed sound and ad lines, and stored prefs. Salida
 * holds all output since the test began, so every Veces count covers the whole test, across
 * replays and scene changes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played from the start as the program joins the game.</summary>
public class Trabajos : Juego
{
    [Fact]
    public void Launch_OpeningBallGoesIntoTheFixedPortal()
    {
        Abrir("Preload");
        Run("wait 0.1");
        var portal = Con("PortalBlue").Single().transform.position;
        // In the opening round the portal sits at 0, -2.38, and the pause button stays hidden
        // until that round is won.
        Assert.Equal((0f, -2.38f), (portal.x, portal.y));
        Assert.Single(Con("BallBlue"));
        Assert.False(GC.PauseBO.activeSelf);
        Run("wait 2");
        Assert.Equal(1, GC.JuegosGanados);
        Assert.True(GC.PauseBO.activeSelf && GC.PauseB.interactable);
        // Jugada1 is read with a default of 1, so a 0 shows that the game stored it.
        Assert.Equal(0, PlayerPrefs.GetInt("Jugada1", 1));
    }

    [Fact]
    public void Drawing_AStrokeMakesALineWithLightsParticlesSoundAndCounter()
    {
        Abrir("Preload");
        Run("wait 0.1", "down 100 700", "move 150 700", "move 200 700");
        // The two moves are 50 pixels, about 0.52 units, apart; with the press they give 4 points.
        Assert.Equal(4, Con("Linea").Single().GetComponent<EdgeCollider2D>().points.Length);
        Assert.Equal(2, Con("Light").Length);
        Assert.Equal(2, Con("Pargen").Length);
        Run("up");
        Trazar(-1, 2, 1, 2);
        Run("wait 0.02");
        Assert.Equal(2, Veces("sound: LineaClip"));
        Assert.Equal(2, GC.DL.DrawCounter);
        Assert.Equal("2", GC.DL.DrawCountrT.text);
        Assert.True(GC.DL.Linea1_C1.activeSelf && GC.DL.Linea2_C1.activeSelf && !GC.DL.Linea3_C1.activeSelf);
        // A third stroke that ends in the closed corner stops its sound, and a fourth draws nothing.
        Run("down 100 500", "move 150 500", "move 530 950", "up", "wait 2");
        Assert.Equal(3, Veces("sound: LineaClip"));
        Trazar(-1, 0, 1, 0);
        // A fourth stroke adds no line, and the four-second game-over test below builds on this
        // limit of three.
        Assert.Equal(3, Con("Linea").Length);
    }

    [Fact]
    public void Rounds_ABallLedIntoTheNewPortalWinsTheRound()
    {
        Abrir("Preload");
        Hasta(() => Host.Scene == "SampleScene" && GC.JuegosGanados == 1 && Con("PortalBlue").Length == 1, 3);
        var p = Con("PortalBlue")[0].transform.position;
        Hasta(() => Con("BallBlue").Length == 1, 1);
        // The stroke starts 0.6 units to the side away from the portal at height 4 and ends over
        // it; Math.Max keeps the end at or above -2.9, screen y 480 - 2.9 × 96 ≈ 202.
        Trazar(p.x >= 0 ? -0.6f : 0.6f, 4, p.x, Math.Max(p.y, -2.9f));
        Hasta(() => GC.JuegosGanados == 2, 5);
        Assert.Empty(Con("Linea"));
        Assert.Empty(Con("Light"));
        // Lines and lights go with the win, while the particles linger and are gone 1.1 s later.
        Assert.NotEmpty(Con("Pargen"));
        Run("wait 1.1");
        Assert.Empty(Con("Pargen"));
        Assert.Single(Con("PortalBlue"));
        Assert.Single(Con("BallBlue"));
        Assert.Equal("2", GC.JuegGan.text);
    }

    [Fact]
    public void Diamonds_EachBallAddsOneAndGameOverShowsTheGain()
    {
        PerderTrasGanar();
        // The gain of 1 comes from the won opening round; the ball that was lost adds nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("Puntaje"));
        Run("wait 0.02");
        Assert.Equal("1", GC.DiamGT.text);
        Assert.True(GC.VideoO.activeSelf);
        PlayerPrefs.SetInt("Puntaje", 11);
        GC.ActualizarP = true;
        Run("wait 0.04");
        Assert.Equal("11", GC.PuntajeT.text);
        Assert.False(GC.VideoO.activeSelf);
    }

    [Fact]
    public void GameOver_ABlueBallFallsOut()
    {
        Abrir("Preload");
        Run("wait 0.1");
        // The stroke runs from 0.5, 1 down to -2.6, 0, near screen x 20, and leads the opening
        // ball out of play before it reaches the portal.
        Trazar(0.5f, 1, -2.6f, 0);
        Hasta(() => GC.DBC.GAMEOVER, 4);
        Run("wait 0.02");
        Assert.True(GC.BPA.activeSelf && GC.Shop.activeSelf && GC.RATE.activeSelf);
        Assert.False(GC.PauseB.interactable);
        Assert.False(GC.VideoO.activeSelf);
    }

    [Fact]
    public void GameOver_AllThreeLinesUsedAndFourSecondsPass()
    {
        Abrir("Preload");
        Run("wait 0.1");
        Trazar(-1, 1, 1, 1);
        Trazar(-2, -1, -1, -1);
        Trazar(1, -1, 2, -1);
        Run("wait 3.8");
        // Game over must come between 3.8 s and 4.1 s after the third stroke.
        Assert.False(GC.GAMEOVER);
        Run("wait 0.3");
        Assert.True(GC.GAMEOVER && GC.BPA.activeSelf);
    }

    // From the sixth win a red ball comes with the two blue ones; a flat line holds them all.
    void RedBallOnALine()
    {
        Abrir("Preload");
        Run("wait 0.04");
        GC.JuegosGanados = 5;
        Hasta(() => GC.JuegosGanados == 6, 3);
        // Screen y 480 + 4.3 × 96 ≈ 893 puts the flat line near the top.
        Trazar(-1, 4.3f, 1, 4.3f);
        // Waits for the red ball to appear and drop below y 5, then gives the balls 0.5 s to
        // settle.
        Hasta(() => Con("RedBall").Length == 1 && Con("RedBall")[0].transform.position.y < 5, 6);
        Run("wait 0.5");
    }

    [Fact]
    public void GameOver_ARedBallEntersAPortal()
    {
        RedBallOnALine();
        Assert.False(GC.GAMEOVER);
        // The red ball is moved straight onto the portal, and one 0.04 s wait lets the game react.
        Con("RedBall")[0].transform.position = Con("PortalBlue")[0].transform.position;
        Run("wait 0.04");
        Assert.Equal(1, Veces("sound: WrongClip"));
        Assert.True(GC.GAMEOVERRED && GC.GAMEOVER && GC.BPA.activeSelf);
    }

    [Fact]
    public void GameOver_ARedBallsFuseRunsOut()
    {
        RedBallOnALine();
        Assert.False(GC.GAMEOVER);
        Hasta(() => GC.GAMEOVER, 5);
        var roja = Con("RedBall").Single().GetComponent<RedBallController>();
        Assert.True(roja.AnimO.activeSelf);
        // The beep count below works out as 4 + 4 / 0.3 ≈ 4 + 13 = 17, and the range of 16 to 19
        // allows for frame steps.
        Assert.Equal(1, Veces("sound: ExplosionA"));
        // Four beeps a second apart in the first half of the 8 s fuse, then every 0.3 s.
        Assert.InRange(Veces("sound: Pong"), 16, 19);
    }

    [Fact]
    public void PlayAgain_ReloadsWithARandomPortalAndABall()
    {
        PerderTrasGanar();
        Run("click PlayAgain", "wait 0.1");
        Assert.False(GC.GAMEOVER);
        // A replay clears the wins and places a single portal and ball again.
        Assert.Equal(0, GC.JuegosGanados);
        Assert.Single(Con("PortalBlue"));
        Assert.Single(Con("BallBlue"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClickPlayAgain3"));
    }

    [Fact]
    public void PauseStopsTimeAndResetStartsANewGame()
    {
        Abrir("Preload");
        Run("wait 0.04");
        Hasta(() => GC.PauseBO.activeSelf, 3);
        Run("click Pause");
        Assert.True(GC.ResetO.activeSelf);
        var portal = Con("PortalBlue")[0].transform.localScale.x;
        Run("wait 0.3");
        // The portal's x scale stays the same over 0.3 s while paused and changes once play
        // resumes.
        Assert.Equal(portal, Con("PortalBlue")[0].transform.localScale.x);
        Run("click Pause", "wait 0.3");
        Assert.NotEqual(portal, Con("PortalBlue")[0].transform.localScale.x);
        Run("click Pause", "click Reset", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GC.JuegosGanados);
        Assert.Equal(1, PlayerPrefs.GetInt("NumJuegos"));
    }

    [Fact]
    public void Ads_TheInterstitialIsRequestedAtTheThirdGameAndShownAtTheFourth()
    {
        Abrir("Preload");
        // NumJuegos is preset to 2, so the first game here is the third and the replay is the
        // fourth.
        PlayerPrefs.SetInt("NumJuegos", 2);
        Run("wait 0.1");
        Trazar(0.5f, 1, -2.6f, 0);
        Hasta(() => GC.GAMEOVER, 4);
        Run("wait 0.04");
        Assert.Equal(1, Veces("ad: interstitial requested"));
        Run("click PlayAgain", "wait 0.1");
        Trazar(0.5f, 1, -2.6f, 0);
        Hasta(() => GC.GAMEOVER, 4);
        Run("wait 0.04");
        Assert.Equal(1, Veces("ad: interstitial shown"));
        // The default of 9 means this 0 was stored by the game and is not an absent key.
        Assert.Equal(0, PlayerPrefs.GetInt("NumJuegos", 9));
    }

    [Fact]
    public void Shop_BuysRefusesSelectsAndGoesBack()
    {
        PerderTrasGanar();
        PlayerPrefs.SetInt("Puntaje", 101);
        Run("click Shop", "wait 0.04");
        var shop = Script<ShopScript>();
        Assert.Equal("101", shop.DiamondT.text);
        Run("click Linea2", "wait 0.02");
        Assert.Equal(1, Veces("sound: Comprar"));
        // 101 diamonds less a price of 100 leave 1, which is too few for Linea3, refused next.
        Assert.Equal((1, 1, 2), (PlayerPrefs.GetInt("Puntaje"), PlayerPrefs.GetInt("Buy2"), PlayerPrefs.GetInt("ColorLinea")));
        Assert.False(shop.BuySymbol2.activeSelf);
        Assert.Equal(-0.68f, shop.Seleccion.transform.position.x);
        Run("click Linea3");
        Assert.Equal(1, Veces("sound: NOComprar"));
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("Buy3"), PlayerPrefs.GetInt("ColorLinea")));
        Run("click Linea1", "wait 0.02");
        Assert.Equal(1, Veces("sound: Seleccionar"));
        Assert.Equal(-1.93f, shop.Seleccion.transform.position.x);
        Run("click Back", "wait 0.1");
        Assert.Equal(1, Veces("ad: banner shown"));
        // Going back starts a fresh opening round, so the portal is again at its fixed height.
        Assert.Equal(-2.38f, Con("PortalBlue").Single().transform.position.y);
        Assert.Single(Con("BallBlue"));
    }

    [Fact]
    public void Bought_TheChosenLineColourAndBallAreUsed()
    {
        Abrir("Preload");
        PlayerPrefs.SetInt("ColorLinea", 3);
        PlayerPrefs.SetInt("BallSelection", 2);
        Run("wait 0.1");
        Trazar(-1, 2, 1, 2);
        Assert.Equal("Linea3O", Con("Linea").Single().name);
        Assert.Equal("Light3O", Con("Light").Single().name);
        Assert.Equal("PartG3O", Con("Pargen").Single().name);
        // BallSelection 2 swaps the portal for one named PortalYellow that still carries the
        // PortalBlue tag.
        Assert.Equal("PortalYellow", Con("PortalBlue").Single().name);
        Run("wait 0.02");
        Assert.True(GC.DL.Linea1_C3.activeSelf);
    }

    [Fact]
    public void DrawLine2_DrawsWithTheMouseAndWithAFinger()
    {
        Abrir("DrawLine2");
        // A finger held since before the first press draws nothing.
        Run("touch moved 100 300", "touch ended 100 300");
        Run("down 100 500", "move 150 500", "move 200 500", "up");
        Run("touch began 100 300", "touch moved 150 300", "touch ended 150 300");
        var lineas = Con("Linea").Select(l => l.GetComponent<EdgeCollider2D>().points.Length).ToArray();
        // A press and two mouse moves give 4 points; a touch that begins and moves once gives 3.
        Assert.Equal(new[] { 4, 3 }, lineas);
    }

    [Fact]
    public void DrawLineMass_TheLineFallsOnceReleased()
    {
        Abrir("DrawLineMass");
        Run("down 100 500", "move 200 500", "wait 0.5");
        var linea = Con("Linea").Single().transform;
        Assert.Equal(0, linea.position.y);
        Run("up", "wait 0.5");
        // If the released line falls freely at gravity scale 1, 0.5 s from rest covers about 9.81
        // × 0.25 / 2 ≈ 1.2 units, just past the asserted 1.
        Assert.True(linea.position.y < -1);
    }
}
