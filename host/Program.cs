// El arranque: hace la parte de Unity y nada más. Añade la raíz de la escena con AppScript, pasa
// frames de 1/30 s y lee órdenes por la entrada estándar, una por línea.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Anfitrion
{
    public static void Main()
    {
        Iniciar();
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            if (!Ejecutar(linea, Console.Out))
                return;
        }
        Application.Quit();
    }

    //Crea la escena: la raíz que lleva AppScript, y un primer frame
    public static void Iniciar()
    {
        new GameObject("AppScript").AddComponent<AppScript>();
        Escena.Frame();
    }

    //Ejecuta una orden; devuelve false para salir
    public static bool Ejecutar(string linea, TextWriter salida)
    {
        string[] partes = linea.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0)
            return true;
        try
        {
            switch (partes[0])
            {
                case "click":
                    GameObject boton = GameObject.Find(partes[1]);
                    UIButton.current = boton.GetComponent<UIButton>() ?? boton.AddComponent<UIButton>();
                    Llamar(partes[2], partes.Length > 3 ? partes[3] : "MyClickFunction");
                    break;
                case "input":
                    GameObject.Find(partes[1]).GetComponent<UIInput>().value = string.Join(" ", partes.Skip(4));
                    Llamar(partes[2], partes[3]);
                    break;
                case "tap":
                    Lean.LeanTouch.Tocar(Buscar(string.Join(" ", partes.Skip(1))));
                    Escena.Frame();
                    break;
                case "drag":
                    Vector2 delta = new Vector2(float.Parse(partes[1]), float.Parse(partes[2]));
                    Tocar(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(400, 300) });
                    Tocar(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(400, 300) + delta, deltaPosition = delta, deltaTime = Escena.Paso });
                    Tocar(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = new Vector2(400, 300) + delta });
                    break;
                case "pinch":
                    float d = float.Parse(partes[1]) / 2f;
                    Tocar(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(300 - d, 300), deltaPosition = new Vector2(-d, 0), deltaTime = Escena.Paso },
                          new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(500 + d, 300), deltaPosition = new Vector2(d, 0), deltaTime = Escena.Paso });
                    break;
                case "frames":
                    int n = int.Parse(partes[1]);
                    for (int i = 0; i < n && !Application.Cerrada; i++)
                        Escena.Frame();
                    break;
                case "show":
                    salida.Write(partes.Length > 1 ? Mostrar(Buscar(string.Join(" ", partes.Skip(1)))) : Mostrar());
                    break;
                case "state":
                    salida.WriteLine(AppScript.partida == null ? "-" : AppScript.partida.ToString());
                    break;
                case "quit":
                    Application.Quit();
                    return false;
                default:
                    salida.WriteLine("? " + partes[0]);
                    break;
            }
        }
        catch (Exception ex)
        {
            salida.WriteLine("! " + (ex.InnerException ?? ex).Message);
        }
        return !Application.Cerrada;
    }

    //Un frame con esos toques
    static void Tocar(params Touch[] toques)
    {
        Input.Simular(toques);
        Escena.Frame();
    }

    //Llama al método de la pantalla (el componente de ese tipo en la escena)
    static void Llamar(string pantalla, string metodo)
    {
        MonoBehaviour comp = Escena.Objetos.SelectMany(o => o.GetComponents<MonoBehaviour>()).First(c => c.GetType().Name == pantalla);
        MethodInfo m = comp.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        //Como lo haría Unity: el código corre como ese componente
        Escena.Ejecutar(comp, () => m.Invoke(comp, null));
    }

    static GameObject Buscar(string nombre)
    {
        GameObject go = Escena.Objetos.FirstOrDefault(o => o.name == nombre);
        if (go == null)
            throw new ArgumentException("no object " + nombre);
        return go;
    }

    //El modo de la interfaz y el texto de cada etiqueta activa
    static string Mostrar()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("uiMode: " + AppScript.uiMode);
        foreach (GameObject go in Escena.Objetos.Where(o => o.activeInHierarchy))
        {
            UILabel lbl = go.GetComponents<UILabel>().FirstOrDefault();
            if (lbl != null && !string.IsNullOrEmpty(lbl.text))
                sb.AppendLine(go.name + ": " + lbl.text);
        }
        return sb.ToString();
    }

    //GetComponents no añade el componente que falta, como haría GetComponent en un objeto de escena
    //Un objeto: activo, texto, sprite, posición y puntos de línea
    static string Mostrar(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(go.name + " active: " + go.activeInHierarchy);
        UILabel lbl = go.GetComponents<UILabel>().FirstOrDefault();
        if (lbl != null)
            sb.AppendLine("text: " + lbl.text);
        UISprite spr = go.GetComponents<UISprite>().FirstOrDefault();
        if (spr != null)
            sb.AppendLine("sprite: " + spr.spriteName);
        sb.AppendLine("position: " + go.transform.position);
        Camera cam = go.GetComponents<Camera>().FirstOrDefault();
        if (cam != null)
            sb.AppendLine("fieldOfView: " + cam.fieldOfView);
        LineRenderer linea = go.GetComponents<LineRenderer>().FirstOrDefault();
        if (linea != null)
            for (int i = 0; i < linea.positionCount; i++)
                sb.AppendLine("point " + i + ": " + linea.GetPosition(i));
        return sb.ToString();
    }
}
