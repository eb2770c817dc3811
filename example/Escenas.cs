using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as the Unity editor held them: the scripts on their objects, their
/// fields joined as the Inspector joins them, and prefabs as templates. There is no art: plain
/// objects with names.
/// </summary>
public static class Escenas
{
    /// <summary>Objects that the screen shows when active; true where their place matters.</summary>
    public static readonly Dictionary<GameObject, bool> Mostrados = new Dictionary<GameObject, bool>();

    public static void Registrar()
    {
        Host.Register("Preload", () => Nueva().AddComponent<PreloadScript>());
        Host.Register("SampleScene", SampleScene);
        Host.Register("Shop", Shop);
        Host.Register("DrawLine2", () => Nueva().AddComponent<DrawLine2>().LinePrefab = Linea("Linea"));
        Host.Register("DrawLineMass", () =>
        {
            var linea = Linea("Linea");
            linea.AddComponent<Rigidbody2D>().gravityScale = 0;
            Nueva().AddComponent<DrawLineMass>().LinePrefab = linea;
        });
    }

    // Starts a scene with its camera and returns the object that carries the scene's script.
    static GameObject Nueva()
    {
        Mostrados.Clear();
        Obj("Main Camera", "MainCamera").AddComponent<Camera>();
        return Obj(Host.Scene);
    }

    static void SampleScene()
    {
        Nueva();
        var gc = Obj("Codigo", "Codigo").AddComponent<GameController>();
        var dl = Obj("DrawLine").AddComponent<DrawLine>();
        dl.gameObject.AddComponent<AudioSource>();
        dl.LineaClip = new AudioClip("LineaClip");
        var bbg = Obj("BallBorn", y: 6).AddComponent<BallBornController>();
        var dbc = Obj("DestroyBall", y: -6.5f).AddComponent<DestroyBallController>();
        var caja = dbc.gameObject.AddComponent<BoxCollider2D>();
        caja.isTrigger = true;
        caja.size = new Vector2(20, 1);
        gc.DBC = dbc;
        gc.BBG = bbg;
        gc.DL = dl;
        dl.GC = gc;

        gc.PlayAgain = Boton("PlayAgain", false);
        gc.BPA = gc.PlayAgain.gameObject;
        gc.PauseB = Boton("Pause", false);
        gc.PauseBO = gc.PauseB.gameObject;
        gc.ResetO = Mostrar(Obj("ResetPanel", active: false));
        gc.ResetB = Boton("Reset", true);
        gc.ResetB.transform.parent = gc.ResetO.transform;
        gc.Shop = Boton("Shop", false).gameObject;
        gc.RATE = Boton("Rate", false).gameObject;
        gc.VideoO = Boton("Video", false).gameObject;
        gc.PuntajeT = Texto("PuntajeT");
        gc.JuegGan = Texto("JuegGan");
        gc.DiamGT = Texto("DiamGT");
        dl.DrawCountrT = Texto("DrawCountrT");

        gc.PortalBlue = Portal("PortalBlue");
        gc.PortalYellow = Portal("PortalYellow");
        gc.PortalGreen = Portal("PortalGreen");
        gc.PortalPurple = Portal("PortalPurple");
        gc.PrefabPoral = gc.PortalBlue;

        for (int c = 1; c <= 8; c++)
        {
            Poner(dl, $"Linea{c}O", Linea($"Linea{c}O"));
            var luz = Host.Prefab(Obj($"Light{c}O", "Light"));
            luz.AddComponent<Light>();
            Poner(dl, $"Light{c}O", luz);
            var part = Host.Prefab(Obj($"PartG{c}O", "Pargen"));
            part.AddComponent<ParticleSystem>();
            Poner(dl, $"PartG{c}O", part);
            for (int n = 1; n <= 3; n++)
                Poner(dl, $"Linea{n}_C{c}", Mostrar(Obj($"Linea{n}_C{c}", active: false)));
        }
        dl.Linea1 = dl.Linea1_C1;
        dl.Linea2 = dl.Linea2_C1;
        dl.Linea3 = dl.Linea3_C1;

        var bola = Host.Prefab(Obj("Ball", "BallBlue"));
        bola.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
        bola.AddComponent<CircleCollider2D>().radius = 0.25f;
        bbg.PrefabBola = bola;

        var roja = Host.Prefab(Obj("RedBall", "RedBall"));
        var rbc = roja.AddComponent<RedBallController>();
        rbc.ExplosionTime = 8;
        rbc.Pong = new AudioClip("Pong");
        rbc.ExplosionA = new AudioClip("ExplosionA");
        rbc.AnimO = Obj("Explosion");
        rbc.AnimO.transform.parent = roja.transform;
        roja.AddComponent<AudioSource>();
        roja.AddComponent<Light>();
        roja.AddComponent<ParticleSystem>();
        roja.AddComponent<Rigidbody2D>();
        roja.AddComponent<CircleCollider2D>().radius = 0.25f;
        bbg.PrefabBolaRoja = roja;
    }

    static void Shop()
    {
        var shop = Nueva().AddComponent<ShopScript>();
        shop.gameObject.AddComponent<AudioSource>();
        shop.Seleccionar = new AudioClip("Seleccionar");
        shop.Comprar = new AudioClip("Comprar");
        shop.NOComprar = new AudioClip("NOComprar");
        shop.DiamondT = Texto("DiamondT");
        shop.Back = Boton("Back", true);
        for (int c = 1; c <= 8; c++)
        {
            Poner(shop, $"Linea{c}", Boton($"Linea{c}", true));
            Poner(shop, $"BuySymbol{c}", Mostrar(Obj($"BuySymbol{c}")));
        }
        string[] colores = { "B", "Y", "G", "P" };
        for (int b = 1; b <= 4; b++)
        {
            Poner(shop, $"Bola{b}", Boton($"Bola{b}", true));
            Poner(shop, $"BuySymbolBall{colores[b - 1]}", Mostrar(Obj($"BuySymbolBall{colores[b - 1]}")));
        }
        shop.Seleccion = Mostrar(Obj("Seleccion"), true);
        shop.Seleccion2 = Mostrar(Obj("Seleccion2"), true);
    }

    static GameObject Portal(string nombre)
    {
        var portal = Host.Prefab(Obj(nombre, "PortalBlue"));
        portal.transform.localScale = Vector3.zero;
        var pc = portal.AddComponent<PortalController>();
        pc.particulas = portal.AddComponent<ParticleSystem>();
        portal.AddComponent<Light>();
        portal.AddComponent<AudioSource>();
        var circulo = portal.AddComponent<CircleCollider2D>();
        circulo.isTrigger = true;
        circulo.radius = 0.08f;
        pc.Dentro0 = Obj("Dentro0");
        pc.Dentro1 = Obj("Dentro1");
        pc.Dentro2 = Obj("Dentro2");
        pc.Dentro0.transform.parent = pc.Dentro1.transform.parent = pc.Dentro2.transform.parent = portal.transform;
        pc.BolaDentroA = new AudioClip("BolaDentroA");
        pc.AparecerClip = new AudioClip("AparecerClip");
        pc.WrongClip = new AudioClip("WrongClip");
        return portal;
    }

    // A line prefab: the drawn points, their edge collider and a light of its own.
    static GameObject Linea(string nombre)
    {
        var linea = Host.Prefab(Obj(nombre, "Linea"));
        linea.AddComponent<LineRenderer>();
        linea.AddComponent<EdgeCollider2D>();
        var luz = Obj("Luz");
        luz.AddComponent<Light>();
        luz.transform.parent = linea.transform;
        return linea;
    }

    static GameObject Obj(string nombre, string tag = "Untagged", float y = 0, bool active = true)
    {
        var go = new GameObject(nombre) { tag = tag };
        go.transform.position = new Vector3(0, y, 0);
        go.SetActive(active);
        return go;
    }

    static Button Boton(string nombre, bool active) => Obj(nombre, active: active).AddComponent<Button>();

    static Text Texto(string nombre)
    {
        var texto = Obj(nombre).AddComponent<Text>();
        texto.text = "0";
        return texto;
    }

    static GameObject Mostrar(GameObject go, bool lugar = false)
    {
        Mostrados[go] = lugar;
        return go;
    }

    // Sets a field by name, as the Inspector does.
    static void Poner(object script, string campo, object valor) => script.GetType().GetField(campo).SetValue(script, valor);
}
