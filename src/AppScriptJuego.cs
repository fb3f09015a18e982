using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Lean;
using Parchis.Engine;
using Parchis.Dices;

/// <summary>
/// El juego: la máquina de estados de la partida (ControlJuego, cada frame desde Update), los dados,
/// los movimientos de las fichas, la CPU y la cámara.
/// </summary>
public partial class AppScript
{
    public static GameState gameMode = GameState.Inicio;
    public static TouchState touchstate = TouchState.Idle;
    public static int dadoElegido = -1;
    public static bool isRolling;
    public static bool actualizarHUD, actualizarConsola;
    //Dados en juego
    public static List<Dado> RollDie = new List<Dado>();

    //Estado del frame anterior y tiempo que lleva el actual
    private static GameState estadoAnterior = GameState.OnlineStandBy;
    private static float tiempoEstado;
    //Ficha que se mueve, casillas que le quedan y avance hacia la siguiente (0..1)
    private static Ficha fichaMovida;
    private static List<Casilla> camino;
    private static float avance;
    private static Vector3 desde;
    //Tiempo que la cámara sigue girando hacia el jugador del turno
    private static float tiempoCamara;

    //Un movimiento posible: ficha, dado (-1 con la bonificación) y casillas que recorre
    private class Jugada
    {
        public Ficha ficha;
        public int dado;
        public List<Casilla> camino;
    }

    #region MAQUINA DE ESTADOS

    //Los toques sobre las fichas
    void OnEnable()
    {
        LeanTouch.OnFingerTap += TocarFicha;
    }

    void OnDisable()
    {
        LeanTouch.OnFingerTap -= TocarFicha;
    }

    public static void ControlJuego()
    {
        if (uiMode != UIMode.Game || partida == null)
            return;
        try
        {
            ActualizarPantalla();
            if (partida.Acabada || partida.PlayersJuego.Count == 0)
                return;

            bool entrada = gameMode != estadoAnterior;
            if (entrada)
            {
                estadoAnterior = gameMode;
                tiempoEstado = 0f;
                actualizarHUD = true;
            }
            tiempoEstado += Time.deltaTime;
            partida.Segundos += Time.deltaTime;

            Player pl = partida.JugadorActual;
            //Partida cargada a mitad de turno: sin tirada, el turno empieza de nuevo
            if (pl != null && pl.UltimaTirada == null && (gameMode == GameState.Roll || gameMode == GameState.ElegirDado || gameMode == GameState.ElegirFicha || gameMode == GameState.MoverDado || gameMode == GameState.MoverFicha))
                gameMode = GameState.DecidirTurno;
            switch (gameMode)
            {
                case GameState.Inicio:
                    IniciarPartida();
                    break;
                case GameState.Sorteo:
                    bool humano = partida.PlayersJuego.Any(p => p.Empate && p.Tipo == TipoPlayer.Human);
                    //Sorteo sin jugadores empatados (partida cargada): se empieza de nuevo
                    if (!partida.PlayersJuego.Any(p => p.Empate))
                    {
                        gameMode = GameState.Inicio;
                        break;
                    }
                    if (entrada)
                    {
                        foreach (Player p in partida.PlayersJuego.Where(p => p.Empate))
                        {
                            p.AddDados(1);
                        }
                        EsperarTirada(humano);
                    }
                    if (!humano && partida.ControlarJuego && tiempoEstado > Espera(0.6f))
                        LanzarDados();
                    break;
                case GameState.SorteoRoll:
                    if (!AnimarDados())
                        ResolverSorteo();
                    break;
                case GameState.DecidirTurno:
                    DecidirTurno();
                    break;
                case GameState.TirarDados:
                    if (entrada)
                        EsperarTirada(partida.isHuman);
                    if (EsCPU(pl) && partida.ControlarJuego && tiempoEstado > Espera(0.5f))
                    {
                        LanzarDados();
                        turnManager.SendRollEv(1);
                    }
                    break;
                case GameState.Roll:
                    if (!AnimarDados())
                    {
                        isRolling = false;
                        ProcesarTirada();
                    }
                    break;
                case GameState.ElegirDado:
                    ElegirDado(pl);
                    break;
                case GameState.MoverFicha:
                    MoverFicha();
                    break;
                case GameState.CambioTurno:
                    CambioTurno();
                    break;
            }

            MoverCamara();
        }
        catch (Exception ex)
        {
            Excepcion = ex.Message;
        }
    }

    //Coloca las fichas y empieza el sorteo
    static void IniciarPartida()
    {
        partida.LimpiarHalosLineas();
        foreach (Player p in partida.PlayersJuego)
        {
            p.RemoveDados();
            p.ReiniciarJugador();
            p.Empate = true;
        }
        partida.ColocarFichasInicio();
        partida.Ronda = 0;
        partida.Turno = 0;
        partida.lastGameMode = GameState.Inicio;
        isRolling = false;
        dadoElegido = -1;
        NuevoAviso("Sorteo", ColorJuego.Blanco);
        gameMode = GameState.Sorteo;
    }

    //Quien no ha empatado con el mayor deja el sorteo; el que queda empieza la ronda 1
    static void ResolverSorteo()
    {
        isRolling = false;
        if (partida.HayEmpateSorteo())
        {
            NuevoAviso("SorteoEmpate", ColorJuego.Blanco);
            gameMode = GameState.Sorteo;
            return;
        }
        foreach (Player p in partida.PlayersJuego)
        {
            p.Empate = false;
        }
        NuevoAviso("SorteoGanador", partida.PlayersJuego[0].Color, partida.PlayersJuego[0].Nombre);
        partida.Turno = 0;
        partida.Ronda = 1;
        partida.NuevoMensaje(new Mensaje(Localization.Get("NuevaRonda") + " 1", ColorJuego.Blanco));
        gameMode = GameState.DecidirTurno;
    }

    //Empieza el turno del jugador actual (salta a quien ya ha acabado)
    static void DecidirTurno()
    {
        for (int i = 0; i <= partida.PlayersJuego.Count && (partida.Turno >= partida.PlayersJuego.Count || partida.JugadorActual.HaGanado()); i++)
        {
            partida.Turno++;
            if (partida.Turno >= partida.PlayersJuego.Count)
                partida.CambiarRonda();
        }
        Player pl = partida.JugadorActual;
        partida.lastGameMode = GameState.DecidirTurno;
        //Fuera los dados del sorteo o del turno anterior
        foreach (Player p in partida.PlayersJuego)
        {
            p.RemoveDados();
        }
        pl.AddDados();
        pl.Seises = 0;
        pl.mueve = 0;
        pl.ultimaFicha = null;
        pl.UltimaTirada = null;
        dadoElegido = -1;
        fichaMovida = null;
        isRolling = false;
        tiempoCamara = 1.5f;
        NuevoAviso("TurnoDe", pl.Color, pl.Nombre);
        gameMode = GameState.TirarDados;
    }

    //El humano tira con el botón (marca 1); la CPU sola
    static void EsperarTirada(bool humano)
    {
        if (humano)
        {
            touchstate = TouchState.Idle;
            MostrarMarca(1);
            MenuGame.TweenButton();
        }
        else
        {
            touchstate = TouchState.Move;
        }
    }

    //Tras la tirada: el tercer seis, o a mover
    static void ProcesarTirada()
    {
        Player pl = partida.JugadorActual;
        if (partida.opciones.contar6 && pl.Seises >= 3)
        {
            NuevoAviso("TercerSeis", pl.Color, pl.Nombre);
            Ficha f = pl.ultimaFicha;
            if (f != null && !f.EnCasa && !f.EnMeta)
            {
                MandarACasa(f);
                pl.ActualizarProgreso();
            }
            Sonido.sonarFX(tipoSonido.Muerte);
            gameMode = GameState.CambioTurno;
            return;
        }
        SiguienteAccion();
    }

    //Lo siguiente del turno: la bonificación, el dado que quede, repetir tirada o pasar el turno
    static void SiguienteAccion()
    {
        Player pl = partida.JugadorActual;
        if (pl.HaGanado())
        {
            JugadorAcaba(pl);
            return;
        }
        if (pl.mueve > 0)
        {
            if (Jugadas().Count > 0)
            {
                dadoElegido = -1;
                gameMode = GameState.ElegirDado;
                return;
            }
            NuevoAviso("SinMovimiento", pl.Color, pl.Nombre);
            pl.mueve = 0;
        }

        //Dados con los que alguna ficha puede moverse
        List<Tirada> tiradas = pl.UltimaTirada.Tiradas;
        List<int> quedan = Jugadas().Select(j => j.dado).Distinct().ToList();
        for (int i = 0; i < tiradas.Count; i++)
        {
            tiradas[i].Permitida = quedan.Contains(i);
        }

        if (quedan.Count == 0)
        {
            if (!tiradas.Any(t => t.Procesada))
                NuevoAviso("SinMovimiento", pl.Color, pl.Nombre);
            if (pl.UltimaTirada.Repetir)
            {
                NuevoAviso("RepiteTirada", pl.Color, pl.Nombre);
                gameMode = GameState.TirarDados;
            }
            else
            {
                gameMode = GameState.CambioTurno;
            }
            return;
        }

        dadoElegido = quedan.Count == 1 ? quedan[0] : -1;
        if (partida.isHuman && dadoElegido == -1)
        {
            //El humano elige dado (ScoreButton o tocando el dado)
            touchstate = TouchState.Dice;
            MostrarMarca(2);
            gameMode = GameState.ElegirFicha;
        }
        else
        {
            gameMode = GameState.ElegirDado;
        }
    }

    //Con el dado elegido: la CPU mueve; al humano se le muestran las fichas que pueden moverse
    static void ElegirDado(Player pl)
    {
        if (!partida.isHuman)
        {
            //Un jugador online remoto mueve con su evento
            if (!EsCPU(pl) || !partida.ControlarJuego || tiempoEstado < Espera(0.4f))
                return;
            Jugada j = ElegirJugadaCPU();
            if (j != null)
                AplicarMovimiento(j.ficha.Id, j.dado);
            else
                gameMode = GameState.CambioTurno;
            return;
        }

        partida.LimpiarHalosLineas();
        List<Jugada> jugadas = Jugadas().Where(j => pl.mueve > 0 || j.dado == dadoElegido).ToList();
        if (jugadas.Count == 0)
        {
            //Dado sin movimiento: a elegir otro
            Sonido.sonarFX(tipoSonido.BadTouch);
            dadoElegido = -1;
            touchstate = TouchState.Dice;
            gameMode = GameState.ElegirFicha;
            return;
        }
        foreach (Jugada j in jugadas)
        {
            MostrarHalo(j.ficha, j.camino);
        }
        if (pl.mueve == 0)
            MenuGame.SelectScore(dadoElegido, false);
        DeleteMark(2);
        touchstate = TouchState.Select;
        gameMode = GameState.ElegirFicha;
    }

    //Avanza la ficha casilla a casilla
    static void MoverFicha()
    {
        if (fichaMovida == null)
        {
            gameMode = GameState.DecidirTurno;
            return;
        }
        avance += Time.deltaTime / (opciones.moveFast ? 0.04f : 0.12f);
        while (avance >= 1f && camino.Count > 0)
        {
            desde = camino[0].Position;
            camino.RemoveAt(0);
            avance -= 1f;
        }
        if (camino.Count == 0)
        {
            FinMovimiento();
            return;
        }
        fichaMovida.prefab.transform.position = Vector3.Lerp(desde, camino[0].Position, avance) + Vector3.up * (0.5f * Mathf.Sin(avance * Mathf.PI));
    }

    //La ficha llega: come, entra en la meta o se coloca, y sigue el turno
    static void FinMovimiento()
    {
        Player pl = partida.JugadorActual;
        Ficha f = fichaMovida;
        fichaMovida = null;
        Casilla destino = f.CasTo;
        bool sale = f.EnCasa;

        Ficha comida = FichaComida(f, destino);
        if (comida != null)
        {
            MandarACasa(comida);
            pl.StatPartida.FichasComidas++;
            comida.Jugador.StatPartida.FichasPerdidas++;
            comida.Jugador.ActualizarProgreso();
            NuevoAviso("Comido", comida.Jugador.Color, comida.Jugador.Nombre);
            NuevoAviso("Comer", pl.Color, pl.Nombre);
            Sonido.sonarFX(tipoSonido.Muerte);
            pl.mueve = 20;
        }

        bool segunda = destino.Fichas().Any(g => g != f && g.PosFicha == PosicionFicha.Primera);
        f.Cas = destino;
        f.CasTo = null;
        f.PosFicha = segunda ? PosicionFicha.Segunda : PosicionFicha.Primera;
        if (destino == pl.trayecto[pl.trayecto.Count - 1])
        {
            //En la meta descansa en un hueco libre
            f.Cas = pl.metas.First(m => !pl.Fichas.Any(g => g.Cas == m));
            f.PosFicha = PosicionFicha.Primera;
            pl.StatPartida.FichasEnMeta++;
            NuevoAviso("FichaMeta", pl.Color, pl.Nombre);
            Sonido.sonarFX(tipoSonido.Meta);
            if (!pl.HaGanado())
                pl.mueve = 10;
        }
        else if (sale)
        {
            NuevoAviso("SacaFicha", pl.Color, pl.Nombre);
        }
        f.prefab.transform.position = f.Posicion;
        pl.ActualizarProgreso();
        actualizarHUD = true;
        SiguienteAccion();
    }

    //Pasa el turno al siguiente (y de ronda tras el último) y guarda la partida
    static void CambioTurno()
    {
        partida.LimpiarHalosLineas();
        DeleteMark(1);
        DeleteMark(2);
        partida.Turno++;
        if (partida.Turno >= partida.PlayersJuego.Count)
            partida.CambiarRonda();
        partida.lastGameMode = GameState.DecidirTurno;
        gameMode = GameState.DecidirTurno;
        if (tipoPartida == TipoPartida.Normal)
            GuardarPartida();
    }

    //Un jugador ha metido sus cuatro fichas: se avisa si quedan humanos, si no se acaba la partida
    static void JugadorAcaba(Player pl)
    {
        //El marcador con su última ficha en la meta, antes del diálogo
        ActualizarPantalla();
        NuevoAviso("HaAcabado", pl.Color, pl.Nombre);
        Sonido.sonarFX(tipoSonido.Victory);
        if (!partida.quedanHumanosPorAcabar() || partida.JugadoresHanAcabado() >= partida.PlayersJuego.Count - 1)
        {
            TerminarPartida();
            return;
        }
        gameMode = GameState.CambioTurno;
        menuMensaje.texto = Localization.Get("MsgContinuarPartida").Replace("{0}", pl.Nombre);
        menuMensaje.modo = MsgMode.ContinuarPartida;
        menuMensaje.tipoIcono = pl.Tipo == TipoPlayer.Human ? IconoMensaje.Alegre : IconoMensaje.Info;
        SetUIMode(UIMode.Msg, false);
    }

    //Fin: gana si el primero en acabar es humano
    static void TerminarPartida()
    {
        Player primero = partida.PlayersJuego.FirstOrDefault(p => p.StatPartida.Puesto == 1);
        bool ganada = primero != null && primero.Tipo == TipoPlayer.Human;
        partida.Acabada = true;
        partida.ActualizarEstadisticas();
        if (tipoPartida == TipoPartida.Normal)
            GuardarPartida();
        menuMensaje.modo = ganada ? MsgMode.PartidaGanada : MsgMode.PartidaPerdida;
        menuMensaje.texto = Localization.Get(ganada ? "MsgPartidaGanada" : "MsgPartidaPerdida").Replace("{0}", primero == null ? "-" : primero.Nombre);
        menuMensaje.tipoIcono = ganada ? IconoMensaje.Alegre : IconoMensaje.Aviso;
        SetUIMode(UIMode.Msg, false);
    }

    //Empieza la misma partida otra vez
    public static void ReiniciarPartida()
    {
        partida.LimpiarTablero();
        partida.GanadorSorteo = -1;
        partida.OrdenarPlayersByColor();
        partida.Acabada = false;
        partida.Segundos = 0f;
        partida.MensajesConsola.Clear();
        partida.InicializarProgresos();
        partida.CrearPrefabs();
        partida.ActualizarTrayectos();
        gameMode = GameState.Inicio;
    }

    #endregion

    #region DADOS

    //Tira los dados en juego (del sorteo o del jugador actual)
    public static void LanzarDados()
    {
        if (isRolling)
            return;
        DeleteMark(1);
        MenuGame.StopTween();
        if (gameMode == GameState.Sorteo)
        {
            foreach (Dado d in RollDie)
            {
                Player p = partida.PlayerJuegoByColor(d.Color);
                p.Movimiento = Utilidades.RandomInt(1, 7);
                p.StatPartida.DadosTirados++;
                NuevoAviso("SorteoTirada", p.Color, p.Nombre, p.Movimiento.ToString());
            }
            EmpezarTirada(GameState.SorteoRoll);
        }
        else if (gameMode == GameState.TirarDados)
        {
            AplicarTirada(Utilidades.RandomInt(1, 7), partida.NumMaxDados == 2 ? Utilidades.RandomInt(1, 7) : 0);
        }
    }

    //La tirada del jugador actual con estos valores (d2 sin uso con un dado): local, CPU u online
    public static void AplicarTirada(int d1, int d2)
    {
        Player pl = partida.JugadorActual;
        pl.UltimaTirada = partida.NumMaxDados == 2 ? new TiradaDados(d1, d2) : new TiradaDados(d1);
        foreach (Tirada t in pl.UltimaTirada.Tiradas)
        {
            pl.StatPartida.DadosTirados++;
            if (t.Valor == 6)
                pl.StatPartida.Seises++;
        }
        MenuGame.D6Score1.value = d1;
        if (partida.NumMaxDados == 2)
            MenuGame.D6Score2.value = d2;
        MenuGame.SelectScore(-1, false);
        if (pl.UltimaTirada.Repetir)
            pl.Seises++;
        NuevoAviso("Tirada", pl.Color, pl.Nombre, pl.UltimaTirada.ToString());
        EmpezarTirada(GameState.Roll);
    }

    static void EmpezarTirada(GameState estado)
    {
        touchstate = TouchState.Move;
        isRolling = true;
        Sonido.chocaDado(RollDie.Count > 1);
        gameMode = estado;
        actualizarHUD = true;
    }

    //Con dados reales, los dados ruedan hacia el centro; devuelve si la tirada aún se está mostrando
    static bool AnimarDados()
    {
        float duracion = (opciones.realDices ? 0.8f : 0.3f) * (opciones.moveFast ? 0.5f : 1f);
        if (opciones.realDices)
        {
            float t = Mathf.Clamp01(tiempoEstado / duracion);
            foreach (Dado d in RollDie)
            {
                Vector3 origen = d.Origen;
                d.prefab.transform.position = Vector3.Lerp(origen, origen * 0.45f, t) + Vector3.up * (2f * Mathf.Sin(t * Mathf.PI));
                d.prefab.transform.rotation = Quaternion.Euler(t * 720f, t * 540f, 0f);
            }
        }
        return tiempoEstado < duracion;
    }

    public static void RemoveDice(Dado d)
    {
        RollDie.Remove(d);
        d.Destruir();
    }

    #endregion

    #region MOVIMIENTOS

    //Mueve una ficha del jugador actual con un dado (0 o 1; con bonificación pendiente, esa): local, CPU u online
    public static void AplicarMovimiento(int idFicha, int dado)
    {
        Player pl = partida.JugadorActual;
        Ficha f = pl.Fichas[idFicha - 1];
        List<Casilla> c = Camino(f, dado);
        if (c == null)
        {
            Sonido.sonarFX(tipoSonido.BadTouch);
            return;
        }
        turnManager.SendMoverEv(idFicha, dado);
        if (pl.mueve > 0)
        {
            pl.mueve = 0;
        }
        else
        {
            List<Tirada> tiradas = pl.UltimaTirada.Tiradas;
            tiradas[dado].Procesada = true;
            //Sale de casa con la suma de los dos dados
            if (f.EnCasa && tiradas[dado].Valor != 5)
                tiradas[1 - dado].Procesada = true;
            if (tiradas[0].Procesada)
                MenuGame.D6Score1.Usado();
            if (tiradas.Count == 2 && tiradas[1].Procesada)
                MenuGame.D6Score2.Usado();
        }
        partida.LimpiarHalosLineas();
        DeleteMark(2);
        touchstate = TouchState.Move;
        Sonido.sonarFX(f.EnCasa ? tipoSonido.CheckOut : tipoSonido.Ficha);
        f.CasTo = c[c.Count - 1];
        pl.ultimaFicha = f;
        fichaMovida = f;
        camino = c;
        avance = 0f;
        desde = f.prefab.transform.position;
        gameMode = GameState.MoverFicha;
    }

    //Casillas que recorre una ficha con un dado (o con la bonificación), o null si no puede moverse
    static List<Casilla> Camino(Ficha f, int dado)
    {
        Player pl = f.Jugador;
        if (f.EnMeta || pl.trayecto.Count == 0)
            return null;
        int valor;
        if (pl.mueve > 0)
        {
            if (f.EnCasa)
                return null;
            valor = pl.mueve;
        }
        else
        {
            if (pl.UltimaTirada == null || dado < 0 || dado >= pl.UltimaTirada.Tiradas.Count || pl.UltimaTirada.Tiradas[dado].Procesada)
                return null;
            valor = pl.UltimaTirada.Tiradas[dado].Valor;
            if (f.EnCasa)
            {
                //Se sale con un 5, o con dos dados que sumen 5
                Tirada otra = pl.UltimaTirada.Tiradas.Count == 2 ? pl.UltimaTirada.Tiradas[1 - dado] : null;
                if (valor != 5 && (otra == null || otra.Procesada || valor + otra.Valor != 5))
                    return null;
                List<Ficha> enSalida = pl.trayecto[0].Fichas();
                if (enSalida.Count >= 2 && enSalida.All(g => g.Jugador.Color == pl.Color))
                    return null;
                return new List<Casilla> { pl.trayecto[0] };
            }
        }
        int idx = pl.trayecto.IndexOf(f.Cas);
        if (idx < 0 || idx + valor >= pl.trayecto.Count)
            return null;
        List<Casilla> c = pl.trayecto.GetRange(idx + 1, valor);
        if (c.Any(EsBarrera))
            return null;
        Casilla destino = c[c.Count - 1];
        if (destino.Tipo != TipoCasilla.Meta && destino.Fichas().Count >= 2)
            return null;
        return c;
    }

    //Dos fichas de un color en un seguro (o en cualquier casilla con barrerasBlancas), o de dos colores en un seguro con barrerasMulti
    static bool EsBarrera(Casilla c)
    {
        List<Ficha> fs = c.Fichas();
        if (fs.Count < 2)
            return false;
        if (fs[0].Jugador.Color == fs[1].Jugador.Color)
            return c.Segura || partida.opciones.barrerasBlancas;
        return c.Segura && partida.opciones.barrerasMulti;
    }

    //Ficha rival que se come al llegar: sola fuera de un seguro, o en la salida llena al salir de casa
    static Ficha FichaComida(Ficha f, Casilla destino)
    {
        List<Ficha> fs = destino.Fichas().Where(g => g != f).ToList();
        List<Ficha> rivales = fs.Where(g => g.Jugador.Color != f.Jugador.Color).ToList();
        if (f.EnCasa)
            return fs.Count >= 2 ? rivales.OrderBy(g => g.PosFicha == PosicionFicha.Segunda ? 0 : 1).FirstOrDefault() : null;
        return !destino.Segura && fs.Count == 1 && rivales.Count == 1 ? rivales[0] : null;
    }

    static void MandarACasa(Ficha f)
    {
        f.Cas = f.Jugador.casas[f.Id - 1];
        f.CasTo = null;
        f.PosFicha = PosicionFicha.Primera;
        f.prefab.transform.position = f.Cas.Position;
    }

    //Movimientos posibles del jugador actual
    static List<Jugada> Jugadas()
    {
        Player pl = partida.JugadorActual;
        List<Jugada> jugadas = new List<Jugada>();
        int dados = pl.mueve > 0 ? 1 : pl.UltimaTirada.Tiradas.Count;
        for (int i = 0; i < dados; i++)
        {
            int dado = pl.mueve > 0 ? -1 : i;
            foreach (Ficha f in pl.Fichas)
            {
                List<Casilla> c = Camino(f, dado);
                if (c != null)
                    jugadas.Add(new Jugada { ficha = f, dado = dado, camino = c });
            }
        }
        return jugadas;
    }

    #endregion

    #region CPU

    //Fácil: cualquiera; Normal: prefiere comer, la meta, salir y los seguros; Difícil: además pesa el riesgo y el avance
    static Jugada ElegirJugadaCPU()
    {
        List<Jugada> jugadas = Jugadas();
        if (jugadas.Count == 0)
            return null;
        if (partida.opciones.dificultad == Dificultad.Facil)
            return jugadas[Utilidades.RandomInt(0, jugadas.Count)];
        return jugadas.OrderByDescending(j => Valorar(j)).First();
    }

    static float Valorar(Jugada j)
    {
        Player pl = j.ficha.Jugador;
        Casilla destino = j.camino[j.camino.Count - 1];
        bool dificil = partida.opciones.dificultad == Dificultad.Dificil;
        float v = UnityEngine.Random.Range(0f, dificil ? 2f : 10f);
        if (FichaComida(j.ficha, destino) != null)
            v += 100f;
        if (destino.Tipo == TipoCasilla.Meta)
            v += 80f;
        if (j.ficha.EnCasa)
            v += 60f;
        if (destino.Segura)
            v += 20f;
        if (dificil)
        {
            v += pl.trayecto.IndexOf(destino) * 0.2f;
            if (!destino.Segura && Amenazada(destino, pl))
                v -= 50f;
            if (!j.ficha.EnCasa && !j.ficha.Cas.Segura && Amenazada(j.ficha.Cas, pl))
                v += 30f;
        }
        return v;
    }

    //Alguna ficha rival puede llegar a la casilla con una tirada
    static bool Amenazada(Casilla c, Player pl)
    {
        int alcance = partida.NumMaxDados * 6;
        foreach (Player rival in partida.PlayersJuego.Where(p => p != pl))
        {
            int j = rival.trayecto.FindIndex(x => x.Id == c.Id);
            if (j < 0)
                continue;
            foreach (Ficha g in rival.Fichas)
            {
                int k = rival.trayecto.IndexOf(g.Cas);
                if (k >= 0 && j - k >= 1 && j - k <= alcance)
                    return true;
            }
        }
        return false;
    }

    static bool EsCPU(Player pl)
    {
        return pl != null && (pl.Tipo == TipoPlayer.CPU || pl.Tipo == TipoPlayer.Bot);
    }

    //Esperas de la CPU, más cortas con moveFast
    static float Espera(float segundos)
    {
        return opciones.moveFast ? segundos * 0.4f : segundos;
    }

    #endregion

    #region TOQUES, MARCAS Y PANTALLA

    //Toque en una ficha: se mueve si puede, si no suena BadTouch
    static void TocarFicha(LeanFinger finger)
    {
        if (uiMode != UIMode.Game || partida == null || partida.JugadorActual == null)
            return;
        RaycastHit hit;
        if (!Physics.Raycast(finger.GetRay(), out hit, float.PositiveInfinity, -5) || !hit.collider.gameObject.name.StartsWith("Ficha"))
            return;
        Ficha f = partida.JugadorActual.Fichas.FirstOrDefault(x => x.prefab == hit.collider.gameObject);
        if (partida.isHuman && gameMode == GameState.ElegirFicha && touchstate == TouchState.Select && f != null && Camino(f, dadoElegido) != null)
            AplicarMovimiento(f.Id, dadoElegido);
        else
            Sonido.sonarFX(tipoSonido.BadTouch);
    }

    //Halo sobre la ficha y línea hasta donde llega
    static void MostrarHalo(Ficha f, List<Casilla> c)
    {
        Vector3 pos = f.prefab.transform.position;
        f.halo = new GameObject("Halo" + f.Jugador.Color.ToString() + f.Id.ToString());
        f.halo.transform.position = pos;
        f.linea = new GameObject("Linea" + f.Jugador.Color.ToString() + f.Id.ToString());
        LineRenderer linea = f.linea.AddComponent<LineRenderer>();
        linea.SetColors(Utilidades.ColorPlayer(f.Jugador.Color), Utilidades.ColorPlayer(f.Jugador.Color));
        linea.SetVertexCount(c.Count + 1);
        linea.SetPosition(0, pos);
        for (int i = 0; i < c.Count; i++)
        {
            linea.SetPosition(i + 1, c[i].Position);
        }
    }

    //Marcas que señalan qué tocar: 1 el botón de tirar, 2 los dados
    static void MostrarMarca(int num)
    {
        GameObject marca = GameObject.Find("Mark" + num.ToString());
        GameObject destino = GameObject.Find(num == 1 ? "tileGameRoll" : "ScoreButton1");
        marca.transform.position = destino.transform.position;
        marca.GetComponent<UISprite>().spriteName = "Mark";
        MarkAction accion = marca.GetComponent<MarkAction>();
        accion.position = destino.transform.position;
        accion.play = true;
        NGUITools.SetActive(marca, true);
    }

    public static void DeleteMark(int num)
    {
        GameObject marca = GameObject.Find("Mark" + num.ToString());
        marca.GetComponent<MarkAction>().play = false;
        NGUITools.SetActive(marca, false);
    }

    //Mensaje de la consola con una clave de Localization y sus valores {0}, {1}...
    static void NuevoAviso(string clave, ColorJuego color, params string[] valores)
    {
        string texto = Localization.Get(clave);
        for (int i = 0; i < valores.Length; i++)
        {
            texto = texto.Replace("{" + i.ToString() + "}", valores[i]);
        }
        partida.NuevoMensaje(new Mensaje(texto, color));
    }

    //Consola, ronda, turno y el marcador de cada asiento
    static void ActualizarPantalla()
    {
        if (MenuGame.lblGameConsola == null)
            return;
        if (actualizarConsola)
        {
            actualizarConsola = false;
            MenuGame.lblGameConsola.text = partida.GetMensajesFormateados();
        }
        if (!actualizarHUD)
            return;
        actualizarHUD = false;
        Player actual = partida.JugadorActual;
        MenuGame.Ronda.text = Localization.Get("Ronda") + " " + partida.Ronda.ToString();
        if (actual != null)
            MenuGame.Turno.spriteName = actual.Color.ToString();
        foreach (Player pl in partida.Players)
        {
            bool juega = partida.PlayersJuego.Contains(pl);
            Hud hud = pl.hud;
            NGUITools.SetActive(hud.panel, juega);
            NGUITools.SetActive(hud.Nombre.gameObject, juega);
            NGUITools.SetActive(hud.Datos.gameObject, juega);
            NGUITools.SetActive(hud.Turno.gameObject, juega && (partida.Ronda == 0 ? pl.Empate : pl == actual));
            hud.Nombre.text = pl.Nombre;
            if (partida.Ronda == 0)
                hud.Datos.text = pl.Movimiento > 0 ? pl.Movimiento.ToString() : "-";
            else
                hud.Datos.text = pl.StatPartida.Progreso.ToString("0") + "% " + pl.Fichas.Count(f => f.EnMeta).ToString() + "/4";
        }
    }

    //Cámara: fija, hacia el lado del jugador del turno, o siguiendo a la ficha que se mueve
    static void MoverCamara()
    {
        if (opciones.moveCamera == CameraMovement.Fija || partida.JugadorActual == null)
            return;
        Vector3 lado = partida.Tab.Esquina(partida.JugadorActual.Color).normalized;
        Vector3 destino;
        if (opciones.moveCamera == CameraMovement.Ficha && fichaMovida != null)
        {
            destino = fichaMovida.prefab.transform.position;
        }
        else if (tiempoCamara > 0f)
        {
            tiempoCamara -= Time.deltaTime;
            destino = lado * 3f;
        }
        else
        {
            return;
        }
        //Dentro de los límites del arrastre (CameraMove)
        destino = new Vector3(Mathf.Clamp(destino.x, posCamMin.x + 0.1f, posCamMax.x - 0.1f), posCamIni.y, Mathf.Clamp(destino.z, posCamMin.z + 0.1f, posCamMax.z - 0.1f));
        Transform cam = Camera.main.transform;
        float giro = (float)(Math.Atan2(-lado.x, -lado.z) * 180.0 / Math.PI);
        cam.position = Vector3.Lerp(cam.position, destino, Time.deltaTime * 4f);
        //Sólo gira, sin inclinarse: el arrastre (CameraMove) va por los ejes de la cámara y así no cambia la altura
        cam.rotation = Quaternion.Slerp(cam.rotation, Quaternion.Euler(0f, giro, 0f), Time.deltaTime * 4f);
    }

    #endregion
}
