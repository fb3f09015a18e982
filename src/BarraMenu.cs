/*
 * Drives the bottom menu bar. It finds its buttons and info label by name, shows or hides them to
 * match AppScript.uiMode in ActualizarEstado, and routes clicks into AppScript. MensajeInfo sets
 * the label text and starts a blink that Update plays out over two seconds, sharing the blink
 * flags and timer with it.
 */
using UnityEngine;

public class BarraMenu : MonoBehaviour
{
    GameObject barra;
    public GameObject btnAtras;
    GameObject btnAdelante, btnOptions, btnMarket, btnHelp, btnLogros, btnExit;
    UILabel lblInfo;
    /// <summary>
    /// True while a blink runs; Update clears it once two seconds have passed.
    /// </summary>
    bool mensajeIntermitente;
    /// <summary>
    /// Seconds since the current message began blinking; MensajeInfo resets it to 0.
    /// </summary>
    float medioSegundo = 0f;
    /// <summary>
    /// When true, the visible blink phases paint the label red.
    /// </summary>
    bool mensajeAlerta;
    private GameObject EfectoMenu;

    // Use this for initialization!

    void Start()
    {
		// Skips the scene lookup when the public btnAtras already holds a reference, such as one
		// set in the inspector.
		if(btnAtras==null){
			CargarComponentes();
		}

    }

    public void CargarComponentes()
    {
        // Once barra is found, later calls return without searching again.
        if (barra == null)
        {
            barra = GameObject.Find("BarraMenu");
            btnAtras = GameObject.Find("btnAtras");
            btnAdelante = GameObject.Find("btnAdelante");
            btnOptions = GameObject.Find("btnOptions");
            btnMarket = GameObject.Find("btnMarket");
            btnHelp = GameObject.Find("btnHelp");
            btnLogros = GameObject.Find("btnLogros");
            btnExit = GameObject.Find("btnExit");
            lblInfo = GameObject.Find("lblInfo").GetComponent<UILabel>();
            EfectoMenu = GameObject.Find("EstrellasBack");
        }
    }

    void Update()
    {
        // Timeline: shown up to 0.5 s, hidden to 1 s, shown to 1.5 s, hidden to 2 s, then shown
        // for good in black. For an alert at 1.2 s, the label is visible and red. Past 2 s, the
        // colour returns to black and the blink stops.
        if (mensajeIntermitente)
        {
            medioSegundo += Time.deltaTime;
            if (medioSegundo > 2.0f)
            {
                mensajeIntermitente = false;
                NGUITools.SetActive(lblInfo.gameObject, true);
                lblInfo.color = Color.black;
            }
            else if (medioSegundo > 1.5) NGUITools.SetActive(lblInfo.gameObject, false);
            else if (medioSegundo > 1f)
            {
                NGUITools.SetActive(lblInfo.gameObject, true);
                if (mensajeAlerta) lblInfo.color = Color.red;
            }
            else if (medioSegundo > 0.5) NGUITools.SetActive(lblInfo.gameObject, false);
            else
            {
                NGUITools.SetActive(lblInfo.gameObject, true);
                if (mensajeAlerta) lblInfo.color = Color.red;
            }
        }
    }

    public void PlaySoundWithDelay(tipoSonido tipo, float delay)
    {
        StartCoroutine(Sonido.sonarFX(tipo, delay));
    }

    //funcion invocada para la comprobacion y llamada a las funciones asociadas
    public void ButtonClickHandler()
    {
        // btnMarket and btnLogros have no case, so their clicks do nothing here.
        switch (UIButton.current.name)
        {
            case "btnAtras":
            case "btnExit":

                Utilidades.VolverAtras();
                break;
            case "btnAdelante":
                if (AppScript.uiMode == UIMode.GameOptions)
                {
                    AppScript.menuGameOptions.Continue();
                }
                break;
            case "btnOptions":
                AppScript.SetUIMode(UIMode.Options);
                break;
            case "btnHelp":
                AppScript.SetUIMode(UIMode.Help);
                break;


        }
    }



    public void ActualizarEstado()
    {
        // Starts from a default layout with exit and forward off and the rest on. Each mode below
        // changes only what differs, and modes without a case keep this default.
        NGUITools.SetActive(barra, true);
        NGUITools.SetActive(EfectoMenu, true);
        NGUITools.SetActive(btnAtras, true);
        NGUITools.SetActive(btnOptions, true);
        NGUITools.SetActive(btnMarket, true);
        NGUITools.SetActive(btnHelp, true);
        NGUITools.SetActive(btnLogros, true);
        NGUITools.SetActive(btnExit, false);
        NGUITools.SetActive(btnAdelante, false);

        switch (AppScript.uiMode)
        {
            case UIMode.Options:
            case UIMode.About:
            case UIMode.Pause:
            case UIMode.Help:
            case UIMode.OnLine:
                break;
            case UIMode.Main:
                NGUITools.SetActive(btnExit, true);
                NGUITools.SetActive(btnAtras, false);
                break;
            case UIMode.GameOptions:
                // Forward appears unless the second-to-last entry of uiModeList is Options, so the
                // list must hold at least two modes in this state.
                if (AppScript.uiModeList[AppScript.uiModeList.Count-2] != UIMode.Options)
                {
                    NGUITools.SetActive(btnAdelante, true);
                }
                break;
            case UIMode.Language:
            case UIMode.Msg:
            case UIMode.Splash:
                NGUITools.SetActive(barra, false);
                NGUITools.SetActive(EfectoMenu, false);
                break;
            case UIMode.Game:
                NGUITools.SetActive(barra, false);
                NGUITools.SetActive(EfectoMenu, false);
                break;
        }
        // Whenever forward ends up visible, a non-alert hint asks the player to press it.
        if (btnAdelante.activeInHierarchy)
        {
            MensajeInfo(Localization.Get("PulsaAdelante"),false);
        }
    }

    public void MensajeInfo(string mensaje, bool alerta)
    {
        // Does nothing if the label was never found. Otherwise it restarts the blink from zero,
        // even during a running one.
        if (lblInfo != null)
        {
            medioSegundo = 0f;
            lblInfo.text = mensaje;
            mensajeIntermitente = true;
            mensajeAlerta = alerta;
            if (alerta)
            {
                Sonido.sonarFX(tipoSonido.Error);
            }
        }
    }

    public void BorrarMensaje()
    {
        lblInfo.text = string.Empty;
    }

}
