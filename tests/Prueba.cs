using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

//El motor es uno solo: las pruebas no corren a la vez
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Cada prueba abre el juego de nuevo con la escena del ejemplo y su propio fichero de PlayerPrefs,
//y lee lo que escriben los sonidos, anuncios, avisos y vibraciones
public abstract class Prueba : IDisposable
{
    private readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter salida = new StringWriter();
    protected JuegoteRunControlador control;

    protected void Abre(params string[] guardado)
    {
        File.WriteAllLines(prefs, guardado);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(salida);
        control = Escena.Carga();
    }

    public void Dispose()
    {
        File.Delete(prefs);
        AndroidNativeFunctions.sinRed = false;
    }

    protected static void Espera(float segundos)
    {
        Motor.Corre(segundos);
    }

    protected static void Escape()
    {
        Input.Suelta(KeyCode.Escape);
        Motor.Fotograma();
    }

    protected void AlMenu()
    {
        control.OnPlay();
        Espera(2);
    }

    protected void APersonajes()
    {
        AlMenu();
        control.OnNewGame();
        Espera(4);
    }

    //Elige a Billy y espera a que empiece la carrera
    protected void Carrera()
    {
        APersonajes();
        control.OnSelect();
        Espera(12);
    }

    //Fin de la carrera con la continuacion del tipo dado, y un segundo para que su ventana entre
    protected static void Choca(int tipo)
    {
        Globales.tipo_emegente_video = tipo;
        Escena.Choca();
        Espera(1);
    }

    protected static bool EnSitio(GameObject init, GameObject target)
    {
        return init.activeInHierarchy && init.transform.position == target.transform.position;
    }

    protected int Veces(string texto)
    {
        return Regex.Matches(salida.ToString(), Regex.Escape(texto)).Count;
    }
}
