using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

//Hace la parte de Unity al abrir el juego: carga la escena del menu, llena los campos del controlador y
//corre el primer fotograma (Start). La usan el ejemplo y las pruebas.
public static class Escena
{
    //Lo que la escena guardada tiene apagado: las pantallas, los emergentes, la carga, el lienzo y las camaras de personajes
    private static readonly string[] apagados = { "pMenu", "pSettings", "pBest", "pCharacter", "pLoading", "emergente_unlock", "emergente_insuficiente", "canvasCharas", "CameraCharacter", "camara_pers", "player" };

    public static JuegoteRunControlador Carga()
    {
        Motor.Vacia();
        //Al abrir el juego no hay carrera en curso
        Globales.tieneEmergenteVideo = false;
        Globales.es_invencible = false;
        Globales.tipo_emegente_video = 0;

        JuegoteRunControlador control = new GameObject("JuegoteRunControlador").AddComponent<JuegoteRunControlador>();
        foreach (FieldInfo campo in typeof(JuegoteRunControlador).GetFields())
        {
            if (campo.IsDefined(typeof(HideInInspector)))
            {
                continue;
            }
            if (campo.FieldType == typeof(GameObject))
            {
                campo.SetValue(control, Objeto(campo.Name));
            }
            else if (campo.FieldType == typeof(GameObject[]))
            {
                campo.SetValue(control, Enumerable.Range(0, 8).Select(i => Objeto(campo.Name + "[" + i + "]")).ToArray());
            }
            else if (campo.FieldType == typeof(Text))
            {
                campo.SetValue(control, Objeto(campo.Name).AddComponent<Text>());
            }
            else if (campo.FieldType == typeof(Image))
            {
                campo.SetValue(control, Objeto(campo.Name).AddComponent<Image>());
            }
            else if (campo.FieldType == typeof(AudioSource))
            {
                campo.SetValue(control, Objeto(campo.Name).AddComponent<AudioSource>());
            }
            else if (campo.FieldType == typeof(Sprite))
            {
                campo.SetValue(control, new Sprite(campo.Name));
            }
        }

        new GameObject("AdMobVideoReward").AddComponent<AdMobVideoRewardScript>();
        GameObject pista = new GameObject("TrackGenerator");
        pista.transform.position = new Vector3(0, 0, 10);
        pista.AddComponent<TrackGenerator>().piezas = Enumerable.Range(0, 3).Select(i => Objeto("pieza" + i)).ToArray();

        GameObject caldero = Objeto("caldero");
        caldero.SetActive(false);
        control.GO_inicia_caldero.AddComponent<GameState>().activar = new[] { caldero };
        control.GO_inicia_juego.AddComponent<GameState>().activar = new[] { control.player };
        control.GO_gameover.AddComponent<GameState>().desactivar = new[] { control.player };

        //FadeGO e inmune hacen parpadear las mallas de player.GetChild(1): (0).(0), (0) y (1).(0)
        Hijo(control.player, "sombra");
        GameObject modelos = Hijo(control.player, "modelos");
        GameObject modelo = Hijo(modelos, "modelo");
        GameObject modelo_kong = Hijo(modelos, "modelo_kong");
        modelo.AddComponent<SkinnedMeshRenderer>();
        Hijo(modelo, "malla").AddComponent<SkinnedMeshRenderer>();
        Hijo(modelo_kong, "malla_kong").AddComponent<SkinnedMeshRenderer>();

        Motor.Fotograma();
        return control;
    }

    //El fin de una carrera, que el codigo de la carrera (fuera de estas fuentes) avisa asi:
    //ofrece continuar cuando toca, con el jugador invencible mientras tanto
    public static void Choca()
    {
        Globales.tieneEmergenteVideo = Globales.tipo_emegente_video != 0;
        Globales.es_invencible = Globales.tieneEmergenteVideo;
    }

    //Los init_ e init2_ empiezan fuera de su target_, para que los deslizamientos se muevan de verdad
    private static GameObject Objeto(string nombre)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.SetActive(!apagados.Contains(nombre));
        if (nombre.StartsWith("init"))
        {
            objeto.transform.position = new Vector3(0, 300, 0);
        }
        return objeto;
    }

    private static GameObject Hijo(GameObject padre, string nombre)
    {
        GameObject hijo = new GameObject(nombre);
        hijo.transform.parent = padre.transform;
        return hijo;
    }
}
