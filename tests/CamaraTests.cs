/*
 * Checks camera input during a game: a drag pans the main camera in the horizontal plane while its
 * height stays fixed, also with the camera that turns toward the current player, and a pinch
 * narrows or widens the field of view.
 */
using UnityEngine;
using Xunit;

//Arrastrar y pellizcar en la partida
public class CamaraTests
{
    [Fact]
    public void ArrastrarMueveSinSubirYPellizcarCambiaElCampoDeVision()
    {
        Mundo.Menu();
        Mundo.Correr("click tileMainNueva MenuMain", "frames 100", "click btnAdelante BarraMenu ButtonClickHandler", "frames 100");
        Vector3 antes = Camera.main.transform.position;
        // The asserts below expect a drag of 100 by 50 to move x by 0.1 and z by 0.05, one
        // thousandth of the drag.
        Mundo.Correr("drag 100 50");
        Vector3 despues = Camera.main.transform.position;
        Assert.Equal(antes.y, despues.y, 3);
        Assert.Equal(antes.x + 0.1f, despues.x, 3);
        Assert.Equal(antes.z + 0.05f, despues.z, 3);
        //Con la cámara que gira hacia el jugador del turno, tampoco sube ni baja
        AppScript.opciones.moveCamera = CameraMovement.Jugador;
        Mundo.Correr("click tileGameRoll MenuGame", "frames 100", "drag 0 1000");
        Assert.Equal(antes.y, Camera.main.transform.position.y, 3);
        float fov = Camera.main.fieldOfView;
        Mundo.Correr("pinch 80");
        Assert.True(Camera.main.fieldOfView < fov);
        Mundo.Correr("pinch -80", "pinch -80");
        Assert.True(Camera.main.fieldOfView > fov);
    }
}
