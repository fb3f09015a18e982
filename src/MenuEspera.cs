/*
 * Runs the waiting screen for network, ad and purchase operations, whose kind is
 * AppScript.tipoEspera. ActivarEspera resets the timer, writes the texts and buttons for that kind
 * and starts the spinner. FixedUpdate advances the timer, and Update raises
 * AppScript.bCancelarEspera once the kind's time limit has passed. Button clicks only set
 * AppScript flags, and Continuar moves the flow on for the kind of wait being finished.
 */
using UnityEngine;

public class MenuEspera : MonoBehaviour
{
    private UILabel titleEspera, lblEstado;
    private UISprite imgEspera;
    private GameObject goContinuar, goCancelar;
    /// <summary>
    /// Seconds since the last ActivarEspera, advanced in fixed steps by FixedUpdate.
    /// </summary>
    float timeLapsed = 0f;

    int posAbout;

    // Use this for initialization
    void Start()
    {
        CargarComponentes();
    }

    public void CargarComponentes()
    {
        //TITLE & text elements
        titleEspera = GameObject.Find("titleEspera").GetComponent<UILabel>();
        lblEstado = GameObject.Find("lblEstadoEspera").GetComponent<UILabel>();

        imgEspera = GameObject.Find("imgEspera").GetComponent<UISprite>();
        goContinuar = GameObject.Find("btnContinuarEspera");
        goCancelar = GameObject.Find("btnCancelarEspera");
    }

    // Update is called once per frame
    void Update()
    {
        // Once timed out, the cancel flag is set again every frame until ActivarEspera resets
        // timeLapsed.
        if (TimeOut())
        {
            AppScript.bCancelarEspera = true;
        }
    }

    private bool TimeOut()
    {
        bool bTimeOut = false;

        // The limit is 10 s for connecting, joining a room, loading rival data, ads and purchases,
        // and 30 s while waiting for a rival; any other kind never times out. With a 0.02 s fixed
        // step, the 10 s limit passes after about 500 steps.
        switch (AppScript.tipoEspera)
        {
            case TipoEspera.ConectandoServidorPhoton:
            case TipoEspera.UniendoSala:
            case TipoEspera.CargandoDatosRival:
                if (timeLapsed > 10.0f)
                {
                    bTimeOut = true;
                }
                break;
            case TipoEspera.EsperandoRival:
                if (timeLapsed > 30.0f)
                {
                    bTimeOut = true;
                }
                break;
            case TipoEspera.MostrandoAds:
                if (timeLapsed > 10.0f)
                {
                    bTimeOut = true;
                }
                break;
            case TipoEspera.RealizandoCompra:
                if (timeLapsed > 10.0f)
                {
                    bTimeOut = true;
                }
                break;
        }
        return bTimeOut;
    }


    void FixedUpdate()
    {
        timeLapsed = timeLapsed + Time.fixedDeltaTime;
    }

    public void MyClickFunction()
    {
        // Clicks only raise flags in AppScript; this class does not act on them itself.
        switch (UIButton.current.name)
        {
            case "btnCancelarEspera":
                AppScript.bCancelarEspera = true;
                break;
            case "btnContinuarEspera":
                AppScript.bAceptarEspera = true;
                break;
        }
    }

    public void Continuar()
    {
        // Only two kinds move on. Waiting for a rival becomes loading rival data with the wait
        // screen requested again, and joining a room switches to the game in its starting state.
        switch (AppScript.tipoEspera)
        {
            case TipoEspera.CargandoDatosRival:
                break;
            case TipoEspera.ConectandoServidorPhoton:
                break;
            case TipoEspera.EsperandoRival:
                AppScript.tipoEspera = TipoEspera.CargandoDatosRival;
                AppScript.bMostrarEspera = true;
                break;
            case TipoEspera.UniendoSala:
                AppScript.gameMode = GameState.Inicio;
                AppScript.SetUIMode(UIMode.Game);
                break;
            case TipoEspera.RealizandoCompra:
                break;
            case TipoEspera.MostrandoAds:
                break;
        }
    }

    public void Cancelar()
    {
        switch (AppScript.tipoEspera)
        {
            case TipoEspera.UniendoSala:
            case TipoEspera.EsperandoRival:
            case TipoEspera.CargandoDatosRival:
                break;
            case TipoEspera.RealizandoCompra:
                break;
        }
    }

	// Hace transparente la pantalla actual
	public void VaciarPantalla(){

		// Clears the texts and hides both buttons so each kind of wait starts from a blank screen.
		titleEspera.text = string.Empty;
		lblEstado.text = string.Empty;
		NGUITools.SetActive(goContinuar, false);
        NGUITools.SetActive(goCancelar, false);
	}

    // Activa los elementos de la pantalla de espera
    public void ActivarEspera()
    {
        timeLapsed = 0f;
		VaciarPantalla ();
        switch (AppScript.tipoEspera)
        {
            case TipoEspera.CargandoDatosRival:
				titleEspera.text = Localization.Get("EsperandoRival");
				lblEstado.text = Localization.Get("CargandoDatosRival");
                break;
            case TipoEspera.ConectandoServidorPhoton:
				titleEspera.text = Localization.Get("ConectandoServidorPhoton");
				lblEstado.text = string.Empty;
                break;
            case TipoEspera.EsperandoRival:
				// The status line stays empty here, as cleared above, and only cancel is offered.
				titleEspera.text = Localization.Get("EsperandoRival");
				NGUITools.SetActive(goCancelar, true);
                break;
            case TipoEspera.UniendoSala:
				titleEspera.text = Localization.Get("UniendoSala");
				lblEstado.text = Localization.Get("EsperandoServidor");
                NGUITools.SetActive(goCancelar, true);
                break;
            case TipoEspera.RealizandoCompra:
				titleEspera.text = Localization.Get("RealizandoCompra");
				lblEstado.text = Localization.Get("EsperandoMarket");
                break;
            case TipoEspera.MostrandoAds:
				titleEspera.text = string.Empty;
				lblEstado.text = string.Empty;
                break;

        }

        // Spins the wait image one full turn about Z in a loop after a 0.4 s delay; iTween counts
        // RotateBy amounts in turns.
        iTween.RotateBy(imgEspera.gameObject, iTween.Hash("Z", 1, "easeType", "easeInOutQuad", "loopType", "loop", "delay", 0.4));
    }
}
