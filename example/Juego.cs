// Example host: plays Unity's part with the stand-in engine of stubs/. It builds the scenes "Main" and
// "Level1" in code, as Unity would load them (blank art: objects with nothing to draw), reads typed
// commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Juego
{
	/// <summary>
	/// Length of every frame the host runs, in seconds: each command advances play in whole frames
	/// of this length, so "wait 1" runs 60 frames.
	/// </summary>
	const float Cuadro = 1 / 60f;
	/// <summary>
	/// Only these words are read as button commands. A listed name that the loaded scene has not
	/// put in botones gets the "no esta en pantalla" reply, not "comando desconocido"; "continuar"
	/// typed in Main is an example.
	/// </summary>
	static readonly string[] nombresBotones = { "inicio", "salir", "continuar", "JuegarNuevo", "SalirLevel1" };
	// The buttons of the loaded scene: the panel that shows each one, and the method it calls.
	static readonly Dictionary<string, (GameObject panel, Action pulsar)> botones = new Dictionary<string, (GameObject, Action)>();
	/// <summary>
	/// Reassigned each time Level1 is built. Pantalla reads it only while Level1 is the loaded
	/// scene.
	/// </summary>
	public static ControlPuntosYDia Control;
	/// <summary>
	/// Reassigned each time Level1 is built. Comando takes the x of a click from it and uses 0
	/// while it is still null.
	/// </summary>
	public static GameObject Jugador;

	/// <summary>
	/// Prints the first screen, then answers one command per input line. It stops at the end of
	/// input, or once Engine.quit is set by the salir button.
	/// </summary>
	public static void Main()
	{
		Iniciar();
		Console.WriteLine(Pantalla());
		string linea;
		// quit is tested before ReadLine, so no further line is read after the command that quits.
		while (!Engine.quit && (linea = Console.ReadLine()) != null)
			Console.WriteLine(Comando(linea.Trim()));
	}

	/// <summary>
	/// LoadLevel only stores the scene name; the load runs at the end of Engine.Frame. The single
	/// frame here is what builds Main. Called again, it drops every object of the current scene at
	/// that frame's end and rebuilds Main, which the tests rely on.
	/// </summary>
	public static void Iniciar()
	{
		Engine.Scene("Main", Menu);
		Engine.Scene("Level1", Nivel1);
		Application.LoadLevel("Main");
		Engine.Frame(Cuadro);
	}

	/// <summary>
	/// "click n" and "wait n" need exactly two words and a number read with the invariant culture,
	/// so "0.5" parses in any locale. "wait n" runs round(n·60) frames and stops early on quit, so
	/// "wait 0.5" runs 30. Every accepted command returns the new screen.
	/// </summary>
	public static string Comando(string linea)
	{
		var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float n = 0;
		bool numero = p.Length == 2 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		if (numero && p[0] == "click")
		{
			// The screen point in front of the player, at height n.
			var punto = new Vector3(Jugador != null ? Jugador.transform.position.x : 0, n, 10);
			// The pressed state lasts one frame, because Frame clears Input.down and Input.up. The
			// click is therefore a press frame followed by a release frame. Engine.Frame clears
			// them; the camera sits at z -10, so screen z 10 maps to world z 0. Example: "click 3"
			// with the player at x 6 is a press at world (6, 3, 0).
			Engine.Mouse(true, punto);
			Engine.Frame(Cuadro);
			Engine.Mouse(false, punto);
			Engine.Frame(Cuadro);
		}
		else if (numero && p[0] == "wait")
			for (int i = 0; i < Math.Round(n * 60) && !Engine.quit; i++) Engine.Frame(Cuadro);
		else if (p.Length == 1 && Array.IndexOf(nombresBotones, p[0]) >= 0)
		{
			// The panel gates the button: continuar needs c.Continuar shown, and both end-of-game
			// buttons need c.FinPartida shown. Only the panel's own active flag is tested, not its
			// parents'.
			if (!botones.TryGetValue(p[0], out var b) || !b.panel.active) return "el boton " + p[0] + " no esta en pantalla";
			// Pressed in one frame; a scene it loads starts in the next.
			Engine.Frame(Cuadro, b.pulsar);
			// The new scene is built at the end of the first frame; this second frame runs its
			// scripts' Start and Update. Because of it, the reply to "inicio" already reads "Dia
			// 1".
			Engine.Frame(Cuadro);
		}
		else return "comando desconocido: " + linea;
		return Pantalla();
	}

	public static string Pantalla()
	{
		if (Engine.quit) return "fin del programa";
		// Any scene other than Level1 is shown as the menu line.
		if (Application.loadedLevelName != "Level1") return Application.loadedLevelName + ": menu (inicio, salir)";
		var c = Control;
		var muro = GameObject.Find("muro de tumbas").GetComponent<Muro>();
		// Every enemy kind carries this tag (see Enemigo), so the count covers all four kinds.
		// Find and the tag search return only live objects.
		var enemigos = GameObject.FindGameObjectsWithTag("ZombieEstilo1");
		// {8} is the last argument, the enemies' heights. {3} is the wall bar's x scale, or
		// "caido" once the wall's transform has no children left.
		var s = string.Format(CultureInfo.InvariantCulture,
			"Level1 | {0} | Puntos {1} | jugador y {2:0.00} | muro {3} | barra del dia {4:0.00} | enemigos {5} (y {8}), disparos {6}, eliminar {7}",
			c.Dia.text, c.Puntos.text, Jugador.transform.position.y,
			muro.transform.GetEnumerator().MoveNext() ? muro.HealtBar.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture) : "caido",
			c.VidaDia.GetComponent<BarraVidaDia>().HealtBar.transform.localScale.x,
			enemigos.Length, GameObject.FindGameObjectsWithTag("disparo").Length,
			GameObject.FindGameObjectsWithTag("Eliminar").Length,
			// Nearest the wall first.
			string.Join(" ", enemigos.OrderByDescending(e => e.transform.position.x).Select(e => e.transform.position.y)));
		// An empty record text means no record has been shown yet, and then the part is left out.
		if (c.textRecorDias.text != "") s += " | record: dias " + c.textRecorDias.text + ", puntos " + c.textRecorPuntos.text;
		if (c.Continuar.active) s += "\n" + c.DiaSuperado.text + " (continuar)";
		if (c.FinPartida.active) s += "\nFin de partida: " + c.txtDiasFinal.text + ", " + c.txtPuntosFinal.text + " (JuegarNuevo, SalirLevel1)";
		return s;
	}

	static void Menu()
	{
		// Loading a scene drops every object, so botones is emptied before the new scene's buttons
		// are registered. Without it, Level1's buttons would stay pressable from Main.
		botones.Clear();
		Camara();
		// Both menu buttons share the menu object as their panel, so they are available whenever
		// that object is active.
		var menu = Objeto("MenuInicio", 0, 0).AddComponent<MenuInicio>();
		botones["inicio"] = (menu.gameObject, menu.inicio);
		botones["salir"] = (menu.gameObject, menu.salir);
	}

	/// <summary>
	/// Prefabs are built first and taken out of the scene with Engine.Asset, so they neither run
	/// scripts nor collide. Then the scene objects are made, and the references between them are
	/// wired by hand.
	/// </summary>
	static void Nivel1()
	{
		botones.Clear();
		Camara();
		var sonido = new AudioClip();

		// Prefabs and the Resources asset, outside the scene.
		var bala = Objeto("Disparo", 0, 0, "disparo");
		// Triggers need a BoxCollider2D on both sides; the bullet's box is 0.4 by 0.4, centred on
		// it.
		Caja(bala, 0.4f, 0.4f);
		bala.AddComponent<MovimientoDisparo>().velocidad = 8;
		// Only copies made with Instantiate enter the scene and fly. The prefab stays out of the
		// scene.
		Engine.Asset(bala);
		// Registered as a Resources asset under the path "sangre", and tagged Eliminar.
		Engine.Asset(Objeto("sangre", 0, 0, "Eliminar"), "sangre");
		// Each enemy type names its fields differently, so the callback wires that type's bar,
		// remains, score marker, shared clip and speed. The speeds are 0.3, 0.35, 0.4 and 0.6.
		var zombie = Enemigo<Zombies>("Zombie", (z, barra, muerto, puntos) =>
			{ z.HealtBar = barra; z.MuertoEstilo1 = muerto; z.puntos125 = puntos; z.ItemSoundClip = sonido; z.velocidad = 0.3f; });
		var zombie2 = Enemigo<Zombie2>("Zombie2", (z, barra, muerto, puntos) =>
			{ z.HealtBar2 = barra; z.MuertoEstilo2 = muerto; z.puntos125 = puntos; z.ItemSoundClip = sonido; z.velocidad = 0.35f; });
		var zombie3 = Enemigo<Zombies3>("Zombie3", (z, barra, muerto, puntos) =>
			{ z.HealtBar2 = barra; z.MuertoEstilo3 = muerto; z.puntos175 = puntos; z.ItemSoundClip = sonido; z.velocidad = 0.4f; });
		var lobo = Enemigo<HombreLobo>("HombreLobo", (z, barra, muerto, puntos) =>
			{ z.HealtBar2 = barra; z.MuertoEstilo2 = muerto; z.puntos125 = puntos; z.ItemSoundClip = sonido; z.velocidad = 0.6f; });

		// Enemies come from the left; the wall stands between them and the player.
		var aparicion1 = Objeto("AparicionZombie1", -9, 1).AddComponent<AparicionZombie1>();
		// All four spawners stand at x -9, y 1, the far left of the field.
		aparicion1.obj = new[] { zombie };
		aparicion1.ObjTitulo = Prefab("Titulo1");
		var aparicion2 = Objeto("AparicionZombie2", -9, 1).AddComponent<AparicionZombie2>();
		aparicion2.obj = new[] { zombie2 };
		aparicion2.ObjTitulo = Prefab("Titulo2");
		var aparicion3 = Objeto("AparicionZombie3", -9, 1).AddComponent<AparicionZombie3>();
		aparicion3.obj = new[] { zombie3 };
		aparicion3.ObjTitulo = Prefab("Titulo3");
		// Only the third spawner gets a Disparo5 prefab.
		aparicion3.Disparo5 = Prefab("Disparo5");
		var aparicionLobo = Objeto("AparicionLobo", -9, 1).AddComponent<AparicionLobo>();
		aparicionLobo.obj = new[] { lobo };

		// At x 4 the wall stands between the spawners at -9 and the player at 6. Its box is 12
		// tall, covering heights -6 to 6.
		var muro = Objeto("muro de tumbas", 4, 0, "Muro");
		Caja(muro, 0.5f, 12);
		// The bar is the wall's only child. Pantalla prints "caido" once the wall has no child
		// left.
		muro.AddComponent<Muro>().HealtBar = Objeto("BarraMuro", 4, 4.5f, "Untagged", muro.transform);

		Jugador = Objeto("Jugador", 6, 0);
		Jugador.AddComponent<Animator>();
		var jugador = Jugador.AddComponent<player>();
		jugador.bala = bala;
		jugador.ItemSoundClip = sonido;

		// The bullet remover stands at x -12, beyond the spawn line, with a box 20 tall.
		var borde = Objeto("DestruyeBalas", -12, 0);
		Caja(borde, 1, 20);
		borde.AddComponent<DestruyeBalas>();
		Objeto("Destructor", 0, 0).AddComponent<Destructor>();
		Objeto("Nube", -10, 4).AddComponent<MoverNube>();

		// The Canvas only groups its children: positions are world positions, so the children do
		// not move with it. Deactivating a parent does make its children non-live.
		var canvas = Objeto("Canvas", 0, 0).transform;
		var vidaDia = Objeto("VidaDia", 0, 4.5f, "Untagged", canvas);
		vidaDia.AddComponent<BarraVidaDia>().HealtBar = Objeto("BarraDia", 0, 4.5f, "Untagged", vidaDia.transform);
		var c = Control = Objeto("ControlPuntosYDia", 0, 0).AddComponent<ControlPuntosYDia>();
		// Puntos starts at "0", so the screen shows "Puntos 0" before any score. The other texts
		// start empty, which keeps the record part off the screen.
		c.Puntos = Texto("Puntos", canvas, "0");
		c.Dia = Texto("Dia", canvas);
		c.textRecorDias = Texto("RecorDias", canvas);
		c.textRecorPuntos = Texto("RecorPuntos", canvas);
		c.Continuar = Objeto("Continuar", 0, 0, "Untagged", canvas);
		c.DiaSuperado = Texto("DiaSuperado", c.Continuar.transform);
		c.FinPartida = Objeto("FinPartida", 0, 0, "Untagged", canvas);
		c.txtDiasFinal = Texto("DiasFinal", c.FinPartida.transform);
		c.txtPuntosFinal = Texto("PuntosFinal", c.FinPartida.transform);
		// Both panels start hidden, so Comando refuses their buttons until one is shown.
		c.Continuar.SetActive(false);
		c.FinPartida.SetActive(false);
		c.Zombie1 = aparicion1.gameObject;
		c.Zombie2 = aparicion2.gameObject;
		c.Zombie3 = aparicion3.gameObject;
		c.HombreLobo = aparicionLobo.gameObject;
		// Inactive objects are not live, and the engine runs no Start or Update on them. Only the
		// first spawner works on day 1.
		c.Zombie2.SetActive(false);
		c.Zombie3.SetActive(false);
		c.HombreLobo.SetActive(false);
		c.VidaDia = vidaDia;
		// The same object as the player's bala, so a change to its velocidad reaches every bullet
		// copied afterwards.
		c.PrefabDisparo = bala;
		c.VelocidadFrecuenciaDisparo = Jugador;
		// Each button is paired with the panel whose visibility gates it.
		botones["continuar"] = (c.Continuar, c.continuar);
		botones["JuegarNuevo"] = (c.FinPartida, c.JuegarNuevo);
		botones["SalirLevel1"] = (c.FinPartida, c.SalirLevel1);
	}

	static void Camara()
	{
		var camara = Objeto("Main Camera", 0, 0, "MainCamera");
		// Set to z -10 to match the click's screen z of 10 in Comando, so clicks land at world z
		// 0.
		camara.transform.position = new Vector3(0, 0, -10);
		camara.AddComponent<Camera>();
	}

	/// <summary>
	/// Every object is placed at z -1 and may take a parent. The parent link decides liveness, and
	/// Engine.Remove also takes out the children.
	/// </summary>
	static GameObject Objeto(string nombre, float x, float y, string tag = "Untagged", Transform padre = null)
	{
		var g = new GameObject(nombre) { tag = tag };
		g.transform.position = new Vector3(x, y, -1);
		g.transform.parent = padre;
		return g;
	}

	/// <summary>
	/// The box is centred on the object; the trigger test compares centre distances with half the
	/// summed sizes.
	/// </summary>
	static void Caja(GameObject g, float ancho, float alto) => g.AddComponent<BoxCollider2D>().size = new Vector2(ancho, alto);

	static Text Texto(string nombre, Transform padre, string texto = "")
	{
		var t = Objeto(nombre, 0, 0, "Untagged", padre).AddComponent<Text>();
		t.text = texto;
		return t;
	}

	/// <summary>
	/// Tagged Eliminar and kept out of the scene; copies keep the tag.
	/// </summary>
	static GameObject Prefab(string nombre) => Engine.Asset(Objeto(nombre, 0, 0, "Eliminar"));

	// An enemy prefab: Animator, collider, its health bar as child 0, and its remains and score marker.
	static GameObject Enemigo<T>(string nombre, Action<T, GameObject, GameObject, GameObject> enlazar) where T : Component, new()
	{
		// This tag is shared by every enemy kind, and it is how Pantalla and the tests count
		// enemies.
		var g = Objeto(nombre, 0, 0, "ZombieEstilo1");
		g.AddComponent<Animator>();
		Caja(g, 1, 1);
		// Made before any other child, so it is child 0.
		var barra = Objeto("Barra" + nombre, 0, 0.7f, "Untagged", g.transform);
		// Remains and marker are named "Muerto" and "Puntos" followed by the enemy's name; the
		// tests find them by these names.
		enlazar(g.AddComponent<T>(), barra, Prefab("Muerto" + nombre), Prefab("Puntos" + nombre));
		// Takes the enemy and its bar out of the scene together.
		return Engine.Asset(g);
	}
}
