/*
 * Loads the menu scene, prints what the player sees, then reads standard input one command per
 * line until end of input or "quit". A line is either a host command (esc, wait, crash) or the
 * name of a public method declared on JuegoteRunControlador, which is called by reflection. The
 * state is printed again after each command that ran, and not after an unknown one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

//Hace de Unity: carga la escena, corre los fotogramas y pulsa los botones que se escriben, una orden por linea
public static class Programa
{
    public static void Main()
    {
        JuegoteRunControlador control = Escena.Carga();
        Muestra(control);
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            // Split into at most two parts, so everything after the first space is one argument
            // and only methods with zero or one parameter can ever match; a blank line gives no
            // parts and is skipped without echo.
            string[] partes = linea.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (partes.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + linea.Trim());
            // DeclaredOnly keeps inherited members such as StartCoroutine out of reach of typed
            // commands.
            MethodInfo metodo = typeof(JuegoteRunControlador).GetMethod(partes[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            float segundos;
            if (partes[0] == "quit")
            {
                break;
            }
            else if (partes[0] == "esc")
            {
                // The release lasts only until the end of the next frame, so one frame is run here
                // for the controller's Update to see it.
                Input.Suelta(KeyCode.Escape);
                Motor.Fotograma();
            }
            else if (partes[0] == "wait" && partes.Length == 2 && float.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out segundos))
            {
                Motor.Corre(segundos);
            }
            else if (partes[0] == "crash")
            {
                Escena.Choca();
            }
            else if (metodo != null && metodo.GetParameters().Length == partes.Length - 1)
            {
                // With at most one argument, it is converted to that parameter's type, so "OnBack
                // settings" calls OnBack("settings"); a value that can't be converted throws out
                // of Main.
                metodo.Invoke(control, partes.Skip(1).Select(a => Convert.ChangeType(a, metodo.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            else
            {
                Console.WriteLine("unknown command: " + linea.Trim());
                continue;
            }
            Muestra(control);
        }
    }

    //Lo que ve el jugador
    private static void Muestra(JuegoteRunControlador control)
    {
        FieldInfo[] campos = typeof(JuegoteRunControlador).GetFields();
        // GameObject.Find returns only active objects, so the caldero is listed only while it is
        // on; array fields are not listed.
        var encendidos = campos.Where(c => c.FieldType == typeof(GameObject) && !c.Name.StartsWith("init") && !c.Name.StartsWith("target_") && !c.Name.StartsWith("GO_"))
            .Select(c => (GameObject)c.GetValue(control)).Append(GameObject.Find("caldero"));
        Console.WriteLine("  on: " + string.Join(" ", encendidos.Where(o => o != null && o.activeInHierarchy).Select(o => o.name)));
        // Each init_ field needs a target_ field of the same suffix; it counts as slid in when
        // active and within 1e-5 of its target.
        var enSitio = campos.Where(c => c.Name.StartsWith("init_")).Select(c => c.Name.Substring(5)).Where(n =>
        {
            GameObject init = (GameObject)typeof(JuegoteRunControlador).GetField("init_" + n).GetValue(control);
            GameObject target = (GameObject)typeof(JuegoteRunControlador).GetField("target_" + n).GetValue(control);
            return init.activeInHierarchy && init.transform.position == target.transform.position;
        });
        Console.WriteLine("  slid in: " + string.Join(" ", enSitio));
        Console.WriteLine("  texts: " + string.Join(", ", campos.Where(c => c.FieldType == typeof(Text)).Select(c => c.Name + "=" + ((Text)c.GetValue(control)).text)));
        Console.WriteLine("  buttons: " + control.bt_sonido.sprite.name + " " + control.bt_vibracion.sprite.name + ", volume " + AudioListener.volume
            + ", model " + string.Join(" ", control.charas_anim.Where(o => o.activeSelf).Select(o => o.name)));
    }
}
