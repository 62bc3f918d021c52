//Estado compartido por los scripts del juego
public class Globales
{
    public static bool sonido;
    public static bool vibracion;
    public static bool esInicio;
    public static bool tieneEmergenteVideo;
    public static bool es_invencible;
    public static int personaje;
    public static int tipo_emegente_video;
    //Precio en monedas de cada personaje: Billy (gratis), Crock, R-Droid y Kong
    public static int[] percio_chara = { 0, 250, 500, 1000 };
}
