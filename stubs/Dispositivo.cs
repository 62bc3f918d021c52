// Sustituto de las funciones del telefono (red, avisos toast y vibracion): la red es la de esta maquina,
// el toast y la vibracion se escriben en la consola. Una prueba puede quitar la red con sinRed.
using System;
using System.Net.NetworkInformation;

public static class AndroidNativeFunctions
{
    public static bool sinRed;

    public static bool isConnectInternet()
    {
        return !sinRed && NetworkInterface.GetIsNetworkAvailable();
    }

    public static void ShowToast(string mensaje)
    {
        Console.WriteLine("[toast] " + mensaje);
    }
}

public static class Vibration
{
    public static void Vibrate(long milisegundos)
    {
        Console.WriteLine("[buzz] " + milisegundos + " ms");
    }
}
