/*
 * Shows a paged help screen whose page index wraps around at both ends. The page index selects the
 * image, title and text through numbered resource and localization keys.
 */
using UnityEngine;

public class MenuHelp : MonoBehaviour {

    //Objetos de la pantalla 
    private UIScrollView svAyuda;
    /// <summary>
    /// Current page, kept between 0 and numeroTotal-1. numeroTotal is the page count.
    /// </summary>
    private int posAyuda = 0;
    private int numeroTotal = 3;
    private UILabel titleAyuda;
    private UILabel txtAyuda;
    private UITexture imgAyuda;
    
    void Start () 
    {
        svAyuda = GameObject.Find("ScrollAyuda").GetComponent<UIScrollView>();
        titleAyuda = GameObject.Find("titAyuda").GetComponent<UILabel>();
        txtAyuda = GameObject.Find("txtAyuda").GetComponent<UILabel>();
        imgAyuda = GameObject.Find("texAyuda").GetComponent<UITexture>();

        // Start fills in page 0's text and title. The image keeps whatever the scene holds until
        // the first page change.
        txtAyuda.text = Localization.Get("HelpText0");
        titleAyuda.text = Localization.Get("HelpTitle0");
    }
    // Update is called once per frame
    void Update () {

    }

    public void MyClickFunction()
    {
        switch (UIButton.current.name) {
            case "btnDerecha":
                nextAyuda();
                EstablecerAyuda();
                break;
            case "btnIzquierda":
                previousAyuda();
                EstablecerAyuda();
                break;
            case "tileAbout":
                AppScript.SetUIMode(UIMode.About, false);
                break;
        }
    }

    public void nextAyuda()
    {
        // Wraps forward: with 3 pages, page 2 goes to 0.
        if ((posAyuda + 1) >= numeroTotal)
        {
            posAyuda = 0;
        }
        else 
        {
            posAyuda = posAyuda + 1;
        }
        EstablecerAyuda();
    }

    public void previousAyuda()
    {
        // Wraps backward: page 0 goes to numeroTotal-1, which is 2 with 3 pages.
        if (posAyuda == 0)
        {
            posAyuda = numeroTotal-1;
        }
        else
        {
            posAyuda = posAyuda - 1;
        }
        EstablecerAyuda();
    }

    public void EstablecerAyuda()
    {
        // A missing AyudaImageN texture leaves the previous image in place while the text and
        // title still change. The scroll view is reset so each page starts at its top.
        Texture newAyuda = Resources.Load("Textures/Ayuda/AyudaImage" + posAyuda.ToString()) as Texture;
        if (newAyuda != null)
            imgAyuda.mainTexture = newAyuda;
        txtAyuda.text = Localization.Get("HelpText" + posAyuda.ToString());
        titleAyuda.text = Localization.Get("HelpTitle" + posAyuda.ToString());
        svAyuda.ResetPosition();
    }

}
