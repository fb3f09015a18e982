/*
 * Holds the purchase screen's state. Its only logic decides whether the paid item selected in
 * idPago may be bought.
 */
using UnityEngine;

public class MenuMarket : MonoBehaviour {

    private UISprite imgCompra;
    private UILabel lblCompra;

    private GameObject icoOKCompraPago1;
    private GameObject icoCandadoCompraPago1;
    private GameObject lblDineroReal;
    private UILabel lblComprasPago;
    private UILabel lblComprasRecompensa;
    private UILabel lblCompraPrecio;
    
    public static MenuMarket Singleton;

    private int idGratis = -1;
    private int idPago = -1;
        
    private bool waiting;
    private string[] restoreInAppStatusText;
    private string[] formatedPriceText;

    void Start()
    {
        
    }
	// Update is called once per frame
	void Update () {

	}

    public void CargarPantalla()
    {
    }

    /// <summary>
    /// Returns true only for idPago 1 while the ads pack is not owned. If it is owned, an error
    /// message and sound are given and false is returned. Any other id, including the starting -1,
    /// returns false.
    /// </summary>
    public bool PuedeComprarse()
    {
        bool res = false;
        if (idPago > 0)
        {
            switch (idPago)
            {
                case 1:
                    if (!AppScript.adsPack)
                        res = true;
                    else
                    {
                        AppScript.barraMenu.MensajeInfo(Localization.Get("ErrCompraItemPago1"), false);
                        Sonido.sonarFX(tipoSonido.Error);                        
                    }
                    break;
            }
        }
        return res;
    }

    public void ComprarItem()
    {

    }
   
    void createdCallback(bool succeeded)
    {
    }

    void awardInterruptedPurchases(string inAppID, bool succeeded)
    {
    }
}
