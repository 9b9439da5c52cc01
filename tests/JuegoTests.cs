// Drives the scenes that the example builds, through the stand-in's frame loop and input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared collection keeps xUnit from running the two classes in parallel. They share the
/// engine's static state: scene, time, PlayerPrefs and quit.
/// </summary>
[Collection("motor")]
public class Trabajos : Partida
{
	[Fact]
	public void Menu_inicio_carga_el_dia_1_y_salir_termina()
	{
		// Main is loaded, and it registers no continuar.
		Assert.Equal("el boton continuar no esta en pantalla", Comando("continuar"));
		Assert.StartsWith("Level1 | Dia 1 | Puntos 0", Comando("inicio"));
		// salir is a Main button, so Main is loaded again first.
		Juego.Iniciar();
		Comando("salir");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Jugador_sube_hacia_el_clic_y_no_dispara_antes_de_VelocidadDisparo()
	{
		Comando("inicio");
		Comando("click 3");
		Assert.Single(Disparos());
		Comando("wait 0.5");
		// 1.5 units per second over the wait and the click's two frames: 1.5·(0.5 + 2/60) ≈ 0.80.
		Assert.Equal(1.5f * (0.5f + 2 / 60f), Jugador.position.y, 0.03f);
		// Fired within VelocidadDisparo of the first shot, so no second bullet is expected; the
		// player still heads down.
		Comando("click -1");
		Comando("wait 0.5");
		Assert.Single(Disparos());
		Assert.True(Jugador.position.y < 0.5f);
		// Enough time has passed now, so this click fires.
		Comando("click -1");
		Assert.Equal(2, Disparos().Length);
	}

	[Fact]
	public void Disparo_vuela_hacia_x_negativa_sangra_al_enemigo_y_el_borde_lo_quita()
	{
		Comando("inicio");
		Disparar(3);
		// Bullets fly toward negative x, so the one farthest right is the newest.
		var bala = Disparos().OrderBy(d => d.transform.position.x).Last();
		float x = bala.transform.position.x;
		Comando("wait 0.5");
		// 8 units per second, so the bullet should be 4 units further left after 0.5 s.
		Assert.Equal(x - 8 * 0.5f, bala.transform.position.x, 0.1f);
		// From about x 2, another 2 s at 8 per second takes the bullet to about -14, past the
		// remover at -12.
		Comando("wait 2");
		Assert.DoesNotContain(bala, Disparos());
		Assert.True(Esperar(() => Enemigos().Length > 0, 6));
		Disparar(Enemigos()[0].transform.position.y);
		Assert.True(Esperar(() => GameObject.Find("sangre") != null, 3));
	}

	[Fact]
	public void Aparicion_muestra_su_titulo_a_los_2_s_y_crea_enemigos_en_su_x_cada_2_a_5_s()
	{
		Comando("inicio");
		Comando("wait 1.9");
		// The title should not exist before 2 s of play.
		Assert.Null(GameObject.Find("Titulo1"));
		Comando("wait 0.2");
		Assert.NotNull(GameObject.Find("Titulo1"));
		Assert.True(Esperar(() => Enemigos().Length == 1, 3));
		Assert.Equal(-9f, Enemigos()[0].transform.position.x, 0.05f);
		float t = Time.time;
		Assert.True(Esperar(() => Enemigos().Length == 2, 5.1f));
		// The next enemy should come between 2 and 5.1 s after the first.
		Assert.InRange(Time.time - t, 2f, 5.1f);
	}

	[Fact]
	public void Zombie_se_aturde_con_cada_impacto_y_muere_al_tercero_dando_puntos()
	{
		Comando("inicio");
		Assert.True(Esperar(() => Enemigos().Length > 0, 6));
		// On day 1 only the first spawner is active, so the first enemy is a Zombies.
		var zombie = Enemigos()[0].GetComponent<Zombies>();
		float y = zombie.transform.position.y;
		Disparar(y);
		Assert.True(Esperar(() => zombie.cur < 100, 2));
		// Three hits kill, so one hit leaves the bar at 2/3.
		Assert.Equal(0.667f, zombie.HealtBar.transform.localScale.x, 0.01f);
		float x = zombie.transform.position.x;
		Comando("wait 0.4");
		// Stunned: no movement for 0.4 s after the hit, then moving right again.
		Assert.Equal(x, zombie.transform.position.x);
		Comando("wait 0.2");
		Assert.True(zombie.transform.position.x > x);
		Disparar(y);
		Assert.True(Esperar(() => zombie.cur < 50, 2));
		Assert.Contains(zombie.gameObject, Enemigos());
		Assert.Equal(0.333f, zombie.HealtBar.transform.localScale.x, 0.01f);
		Disparar(y);
		Assert.True(Esperar(() => !Enemigos().Contains(zombie.gameObject), 2));
		Assert.NotNull(GameObject.Find("MuertoZombie"));
		Assert.NotNull(GameObject.Find("PuntosZombie"));
		Assert.False(zombie.HealtBar.active);
		// One kill is worth 125 points.
		Assert.Equal("125", Juego.Control.Puntos.text);
		Comando("wait 2.05");
		// Remains and marker are expected to go about 2 s after the kill.
		Assert.Null(GameObject.Find("MuertoZombie"));
		Assert.Null(GameObject.Find("PuntosZombie"));
	}

	[Fact]
	public void Muro_recibe_5_por_segundo_de_cada_enemigo_y_al_caer_pierde_sus_hijos()
	{
		Comando("inicio");
		var muro = GameObject.Find("muro de tumbas").GetComponent<Muro>();
		// Up to 50 s for the first enemy to reach the wall. One 5-point blow takes 100 to 95, a
		// bar of 0.95.
		Assert.True(Esperar(() => muro.cur < 100, 50));
		Assert.Equal(0.95f, muro.HealtBar.transform.localScale.x, 0.001f);
		Comando("wait 1.05");
		Assert.Equal(0.90f, muro.HealtBar.transform.localScale.x, 0.001f);
		Assert.True(Esperar(() => Juego.Control.FinPartida.active, 60));
		Comando("wait 0.1");
		Assert.Null(GameObject.Find("BarraMuro"));
	}

	[Fact]
	public void Dia_termina_limpia_pausa_y_continuar_trae_el_dia_2_con_su_aparicion()
	{
		Comando("inicio");
		// The day bar loses 0.2 per second and starts at 0.8 after inicio's frames, so the day
		// lasts about 5 s.
		Assert.Equal(0.8f, BarraDia(), 0.001f);
		Comando("wait 1.1");
		Assert.Equal(0.6f, BarraDia(), 0.001f);
		Comando("wait 4");
		Assert.Equal(0f, BarraDia());
		Assert.Contains("\nDIA 1 SUPERADO (continuar)", Defender());
		// Only an enemy spawned after the clearing, in the same frame, may stay.
		Assert.All(Enemigos(), e => Assert.Equal(-9f, e.transform.position.x));
		Assert.Empty(Disparos());
		Assert.Equal(1f, BarraDia());
		float t = Time.time;
		Comando("wait 1");
		// After the day, timeScale is 0; Frame then adds no time, so Time.time does not move.
		Assert.Equal(t, Time.time);
		Assert.StartsWith("Level1 | Dia 2 |", Comando("continuar"));
		Assert.True(Juego.Control.Zombie2.active);
		Assert.True(Esperar(() => GameObject.Find("Zombie2") != null, 5.1f));
	}

	[Fact]
	public void Puntos_muestra_el_total()
	{
		Comando("inicio");
		Juego.Control.Puntuacion(125);
		Juego.Control.Puntuacion(175);
		Assert.Contains("| Puntos 300 |", Comando("wait 0.1"));
	}

	[Fact]
	public void Fin_de_partida_pausa_y_guarda_y_muestra_los_records()
	{
		Comando("inicio");
		Caer();
		Assert.EndsWith("| record: dias 1, puntos 0\nFin de partida: Dias: 1, Puntos: 0 (JuegarNuevo, SalirLevel1)", Comando("wait 1"));
		// The end of the game also pauses play.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Rdia"));
		Assert.True(PlayerPrefs.HasKey("Rpuntos"));
		Comando("JuegarNuevo");
		Assert.Equal("1", Juego.Control.textRecorDias.text);
		Assert.Equal("0", Juego.Control.textRecorPuntos.text);
	}

	[Fact]
	public void Tras_el_fin_JuegarNuevo_y_SalirLevel1_con_inicio_dan_partidas_que_corren()
	{
		Comando("inicio");
		Caer();
		// After the end, JuegarNuevo reloads Level1 at day 1.
		Assert.StartsWith("Level1 | Dia 1 |", Comando("JuegarNuevo"));
		Assert.True(Esperar(() => Enemigos().Length > 0, 6));
		Caer();
		Assert.StartsWith("Main:", Comando("SalirLevel1"));
		Comando("inicio");
		Assert.True(Esperar(() => Enemigos().Length > 0, 6));
		Comando("click 2");
		Comando("wait 1");
		// The player moving after the earlier pause shows that time runs again.
		Assert.True(Jugador.position.y > 1);
	}

	[Fact]
	public void Destructor_quita_lo_marcado_Eliminar_cada_5_s()
	{
		Comando("inicio");
		Assert.True(Esperar(() => GameObject.Find("Titulo1") != null, 2.1f));
		Comando("wait 2.8");
		// Titles are expected to last until the 5 s sweep of Eliminar objects, about 4.8 s here,
		// and be gone by 5.1 s.
		Assert.NotNull(GameObject.Find("Titulo1"));
		Comando("wait 0.3");
		Assert.Null(GameObject.Find("Titulo1"));
	}

	[Fact]
	public void Nube_avanza_a_la_derecha_y_vuelve_al_inicio_pasado_x_14()
	{
		Comando("inicio");
		var nube = GameObject.Find("Nube").transform;
		Comando("wait 1");
		Assert.Equal(-9.5f, nube.position.x, 0.02f);
		Assert.True(Esperar(() => nube.position.x == -10, 48));
		// t0 is when Level1's first frame ran, so the cloud's round trip is timed from there.
		Assert.Equal(48f, Time.time - t0, 0.1f);
	}
}

[Collection("motor")]
public class Reglas : Partida
{
	[Fact]
	public void Muro_cae_en_el_golpe_21_y_no_en_el_20()
	{
		Comando("inicio");
		var muro = GameObject.Find("muro de tumbas").GetComponent<Muro>();
		// Twenty blows of 5 remove 100 points and empty the bar, but the wall still stands.
		for (int i = 0; i < 20; i++) muro.DanoMuro(5);
		// Destroy only takes effect at the end of a frame, hence the short wait.
		Comando("wait 0.02");
		Assert.False(Juego.Control.FinPartida.active);
		Assert.NotNull(GameObject.Find("BarraMuro"));
		Assert.Equal(0f, muro.HealtBar.transform.localScale.x, 0.001f);
		muro.DanoMuro(5);
		Comando("wait 0.02");
		Assert.True(Juego.Control.FinPartida.active);
		Assert.Null(GameObject.Find("BarraMuro"));
	}

	[Fact]
	public void Record_solo_se_reemplaza_por_un_valor_al_menos_igual()
	{
		Comando("inicio");
		Juego.Control.Puntuacion(250);
		// Ends the game directly, so JuegarNuevo is available next.
		Juego.Control.vidamuro(-5);
		Comando("JuegarNuevo");
		Juego.Control.Puntuacion(125);
		Juego.Control.vidamuro(-5);
		Assert.Equal(250, PlayerPrefs.GetInt("Rpuntos"));
		Assert.Equal("250", Juego.Control.textRecorPuntos.text);
		Comando("JuegarNuevo");
		Juego.Control.Puntuacion(375);
		Juego.Control.vidamuro(-5);
		Assert.Equal(375, PlayerPrefs.GetInt("Rpuntos"));
	}

	[Fact]
	public void Los_otros_enemigos_mueren_al_tercer_impacto_y_no_al_segundo()
	{
		Comando("inicio");
		// Without the cleaner, only the enemy's own 2 s cleanup removes its remains and marker.
		GameObject.Find("Destructor").SetActive(false);
		var c = Juego.Control;
		// The prefabs are read from the spawners, which are inactive on day 1.
		var prefabs = new[] { c.Zombie2.GetComponent<AparicionZombie2>().obj[0], c.Zombie3.GetComponent<AparicionZombie3>().obj[0],
			c.HombreLobo.GetComponent<AparicionLobo>().obj[0] };
		int puntos = 0;
		foreach (var prefab in prefabs)
		{
			// The enemy is placed at x -3, height 3, without waiting for a spawner.
			var enemigo = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(-3, 3, -1), Quaternion.identity);
			for (int impacto = 1; impacto <= 3; impacto++)
			{
				Disparar(3);
				// A bullet from x 6 needs about 9/8 s to reach x -3, so 1.5 s covers the flight.
				Comando("wait 1.5");
				Assert.Equal(impacto == 3, !Enemigos().Contains(enemigo));
			}
			// Every kind tested here is expected to give 125 points.
			puntos += 125;
			Assert.Equal(puntos.ToString(), c.Puntos.text);
			Comando("wait 2");
			Assert.Null(GameObject.Find("Muerto" + prefab.name));
			Assert.Null(GameObject.Find("Puntos" + prefab.name));
		}
	}

	[Fact]
	public void Dia_3_pone_velocidad_de_disparo_10_y_retardo_0_3()
	{
		Comando("inicio");
		Defender();
		Comando("continuar");
		Defender();
		// Day 2 still uses speed 8; only the start of day 3 raises it.
		Assert.Equal(8, Juego.Control.PrefabDisparo.GetComponent<MovimientoDisparo>().velocidad);
		Comando("continuar");
		Assert.Equal(10, Juego.Control.PrefabDisparo.GetComponent<MovimientoDisparo>().velocidad);
		Assert.Equal(0.3f, Jugador.GetComponent<player>().VelocidadDisparo);
		Assert.True(Esperar(() => GameObject.Find("Disparo5") != null && GameObject.Find("Titulo3") != null, 2.1f));
		Assert.True(Esperar(() => GameObject.Find("Zombie3") != null && GameObject.Find("HombreLobo") != null, 20));
	}
}

// A new program start for each test, then what a user does.
public abstract class Partida
{
	/// <summary>
	/// The play time right after the two frames of "inicio".
	/// </summary>
	protected readonly float t0;

	protected Partida()
	{
		// A fixed seed makes spawn times repeat from test to test.
		UnityEngine.Random.InitState(1);
		Juego.Iniciar();
		// The previous test may have ended with the game paused.
		Time.timeScale = 1;
		// Records would otherwise carry over between tests.
		PlayerPrefs.DeleteAll();
		// The salir test leaves quit set, which would stop every later frame count in Comando.
		Engine.quit = false;
		t0 = Time.time + 2 / 60f;
	}

	protected static string Comando(string linea) => Juego.Comando(linea);
	protected static Transform Jugador => Juego.Jugador.transform;
	protected static GameObject[] Enemigos() => GameObject.FindGameObjectsWithTag("ZombieEstilo1");
	protected static GameObject[] Disparos() => GameObject.FindGameObjectsWithTag("disparo");
	protected static float BarraDia() => Juego.Control.VidaDia.GetComponent<BarraVidaDia>().HealtBar.transform.localScale.x;
	/// <summary>
	/// Written with the invariant culture, which is how Comando parses numbers.
	/// </summary>
	static string Clic(float y) => "click " + y.ToString(CultureInfo.InvariantCulture);

	// Frame by frame until the condition holds, for at most that many seconds of play.
	protected static bool Esperar(Func<bool> hasta, float segundos)
	{
		// The condition is checked before each frame, at 60 frames per second. The final check
		// also counts a condition met in the last frame.
		for (int i = 0; i < segundos * 60 && !hasta(); i++) Engine.Frame(1 / 60f);
		return hasta();
	}

	// Moves to height y, then fires from there.
	protected static void Disparar(float y)
	{
		// The click only moves the player when it is more than 0.01 away. The wait lets the player
		// arrive and lets the shot delay pass, and the second click fires from there.
		if (Math.Abs(Jugador.position.y - y) > 0.01f) Comando(Clic(y));
		Comando("wait 3");
		Comando(Clic(y));
	}

	/// <summary>
	/// Up to 120 s of play for the wall to fall.
	/// </summary>
	protected static void Caer() => Assert.True(Esperar(() => Juego.Control.FinPartida.active, 120));

	// Plays the day as a user would, aiming at the enemy nearest the wall, until the day ends.
	protected static string Defender()
	{
		// altura is the last height aimed at, and the day is given at most 70 s.
		float? altura = null, fin = Time.time + 70;
		while (Time.time < fin && !Juego.Control.Continuar.active)
		{
			var frente = Enemigos().OrderByDescending(e => e.transform.position.x).FirstOrDefault();
			// && binds before ||. The loop waits when there is no enemy, or when the front enemy
			// is still at the aimed height and the player has not arrived yet. Otherwise it clicks
			// at that enemy's height.
			if (frente == null || frente.transform.position.y == altura && Math.Abs(Jugador.position.y - altura.Value) > 0.01f)
				Comando("wait 0.25");
			else
				Comando(Clic((altura = frente.transform.position.y).Value));
		}
		// The day must end by clearing, not by a game over.
		Assert.False(Juego.Control.FinPartida.active);
		return Juego.Pantalla();
	}
}
