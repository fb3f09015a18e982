using UnityEngine;



/// <summary>
/// Achievements screen; CargarPantalla currently draws nothing.
/// </summary>
public class MenuLogros : MonoBehaviour {
    public GameObject prefabLogro;

    private GameObject goListaLogros;
    private UIScrollView listaLogros;
    private UIScrollBar sbLogros;
    
    private UILabel resumenLogros;
    
	// Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CargarPantalla()
    {
       
    }
}
