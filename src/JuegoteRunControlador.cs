using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class JuegoteRunControlador : MonoBehaviour, AdMobVideoRewardScript.IAdMobVideoRewardListener
{

    public List<CharacterItem> characters;


    public GameObject tapa_pantalla;
    public GameObject tapa_pantalla_chara;
    private bool esta_animando;
    private string pantalla_act;
    //INCIO
    public GameObject init_ready;
    public GameObject target_ready;
    public GameObject init2_ready;
    public GameObject init_run;
    public GameObject target_run;
    public GameObject init2_run;
    public GameObject init_fondo;
    public GameObject target_fondo;
    public GameObject init2_fondo;
    public GameObject init_bt_play;
    public GameObject target_bt_play;
    public GameObject init2_bt_play;
    //MENU
    public GameObject init_sett;
    public GameObject init_best;
    public GameObject init_newgame;
    public GameObject init_back_menu;
    public GameObject target_sett;
    public GameObject target_best;
    public GameObject target_newgame;
    public GameObject target_back_menu;
    public GameObject init2_sett;
    public GameObject init2_best;
    public GameObject init2_newgame;
    public GameObject init2_back_menu;
    //SETTINGS
    public GameObject init_sound;
    public GameObject init_vibra;
    public GameObject init_save;
    public GameObject init_back_sett;
    public GameObject target_sound;
    public GameObject target_vibra;
    public GameObject target_save;
    public GameObject target_back_sett;
    public GameObject init2_sound;
    public GameObject init2_vibra;
    public GameObject init2_save;
    public GameObject init2_back_sett;
    //BEST
    public GameObject init_zBest;
    public GameObject init_zTotal;
    public GameObject init_zCoins;
    public GameObject init_btOk;
    public GameObject init_back_best;
    public GameObject target_zBest;
    public GameObject target_zTotal;
    public GameObject target_zCoins;
    public GameObject target_btOk;
    public GameObject target_back_best;
    public GameObject init2_zBest;
    public GameObject init2_zTotal;
    public GameObject init2_zCoins;
    public GameObject init2_btOk;
    public GameObject init2_back_best;
    //CHOOSE CHARACTER
    public GameObject init_nombre;
    public GameObject init_saca;
    public GameObject init_fle_der;
    public GameObject init_fle_izq;
    public GameObject init_franja;
    public GameObject init_bt_select;
    public GameObject init_back_chara;
    public GameObject target_nombre;
    public GameObject target_saca;
    public GameObject target_fle_der;
    public GameObject target_fle_izq;
    public GameObject target_franja;
    public GameObject target_bt_select;
    public GameObject target_back_chara;
    public GameObject init2_nombre;
    public GameObject init2_saca;
    public GameObject init2_fle_der;
    public GameObject init2_fle_izq;
    public GameObject init2_franja;
    public GameObject init2_bt_select;
    public GameObject init2_back_chara;
    //LOADING
    public GameObject init_loading;
    public GameObject target_loading;
    public GameObject init2_loading;

    //VENTANAVIDEO
    public GameObject init_ventanaVideo;
    public GameObject target_ventanaVideo;
    public GameObject init2_ventanaVideo;

    //VENTANAVIDA
    public GameObject init_ventanaVida;
    public GameObject target_ventanaVida;
    public GameObject init2_ventanaVida;


    //PANTALLAS
    public GameObject pInicio;
    public GameObject pMenu;
    public GameObject pSettings;
    public GameObject pBest;
    public GameObject pCharacter;
    public GameObject pLoading;

    //SONIDO EFECTOS
    public AudioSource desliza;
    public AudioSource pulsa;
    public AudioSource silbato;
    public AudioSource desbloquea_sfx;

    private bool primera_entrada_inicio;

    //-----SETTINGS-----------------
    public Image bt_sonido;
    public Image bt_vibracion;
    public Sprite sonido_on;
    public Sprite sonido_off;
    public Sprite vibra_on;
    public Sprite vibra_off;
    private int soundSave;
    private int vibSave;
    private bool sonido_act;
    private bool vib_act;
    //-----BEST------------------
    public Text txt_best;
    public Text txt_score;
    public Text txt_coins;
    private int best;
    private int total_score;
    private int total_coins;
    //--------CHARACTERS--------
    public GameObject[] charas_anim = new GameObject[8];
    public GameObject camara_pers;
    public GameObject canvasNormal;
    public GameObject canvasCharas;
    public GameObject CameraCharacter;
    public GameObject monedilia;
    public Text dinerito;
    public Text nombrecito;
    public Text estado;
    private int perso_act;
    private bool esta1bloqueado;
    private bool esta2bloqueado;
    private bool esta3bloqueado;
    private bool esta4bloqueado;
    public GameObject franja;
    public GameObject franja_unlock;
    public GameObject emergente_unlock;
    public GameObject emergente_insuficiente;
    public GameObject personajes;
    private bool primer_loading = true;
    public Text porcentajer;

    public GameObject GO_inicia_juego;
    public GameObject GO_inicia_caldero;
    public GameObject GO_gameover;
    public GameObject logo_inicio;
    private bool esta_jugando;

    //-------CONTINUE----
    public GameObject emergente_continue;
    private bool ha_pasado_emergenteVideo = false;
    public GameObject player;

    // Track
    [HideInInspector]
    public GameObject trackGenerator;
    private int contadore;
    private bool video_visto_completo;
    private bool video_cerrado;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        logo_inicio.SetActive(true);
        primera_entrada_inicio = true;
        esta_animando = false;
        pantalla_act = "inicio";

        //Recupera el estado del sonido
        if (PlayerPrefs.GetInt("sonido", 1) == 1)
        {
            Globales.sonido = true;
        }
        else
        {
            Globales.sonido = false;
        }
        //Recupera el estado de la vibracion
        if (PlayerPrefs.GetInt("vibracion", 1) == 1)
        {
            Globales.vibracion = true;
        }
        else
        {
            Globales.vibracion = false;
        }

        //Recupera el personaje seleccionado
        Globales.personaje = PlayerPrefs.GetInt("selected_character", 0);

        //Establece el estado de los botones sonido y vibracion
        if (Globales.sonido == true)
        {
            bt_sonido.sprite = sonido_on;
            sonido_act = true;
            AudioListener.volume = 1;
        }
        else
        {
            bt_sonido.sprite = sonido_off;
            sonido_act = false;
            AudioListener.volume = 0;
        }
        if (Globales.vibracion == true)
        {
            bt_vibracion.sprite = vibra_on;
            vib_act = true;
        }
        else
        {
            bt_vibracion.sprite = vibra_off;
            vib_act = false;
        }

        //Recupero el numero de mejor puntuacion
        best = PlayerPrefs.GetInt("highscore", 0);
        //Recupero la suma de puntuaciones
        total_score = PlayerPrefs.GetInt("totalScore", 0);
        //Recupero la suma de monedas
        total_coins = PlayerPrefs.GetInt("totalCoins", 0);
        //Muestro los datos
        txt_best.text = best.ToString();
        txt_score.text = total_score.ToString();
        txt_coins.text = total_coins.ToString();
        dinerito.text = total_coins.ToString();

        //Inicializo los bloqueos
        esta1bloqueado = false;
        if (PlayerPrefs.GetInt("chara2Lock", 1) == 1)
        {
            esta2bloqueado = true;
        }
        else
        {
            esta2bloqueado = false;
        }
        if (PlayerPrefs.GetInt("chara3Lock", 1) == 1)
        {
            esta3bloqueado = true;
        }
        else
        {
            esta3bloqueado = false;
        }
        if (PlayerPrefs.GetInt("chara4Lock", 1) == 1)
        {
            esta4bloqueado = true;
        }
        else
        {
            esta4bloqueado = false;
        }
        perso_act = Globales.personaje;
        inicia_personaje();

        establece_pantalla("inicio");
        animacion_entrada("inicio");

        // me ofrezco como manejador de eventos AdMobVideoReward
        if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener == null)
        {
            GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener=this;

        }
    }

    //Devuelve el precio en monedas que cuesta el personaje seleccionado pero desbloqueado aún
    private int get_precio_objetivo()
    {
        int r = 0;
        switch (perso_act)
        {
            case 0:
                r = Globales.percio_chara[0];
                break;
            case 1:
                r = Globales.percio_chara[1];
                break;
            case 2:
                r = Globales.percio_chara[2];
                break;
            case 3:
                r = Globales.percio_chara[3];
                break;
            default: break;
        }
        return r;
    }
    //Esconde todos los personajes
    private void desactiva_personajes()
    {
        for (int i = 0; i < 8; i++)
        {
            charas_anim[i].SetActive(false);
        }
    }
    //Establece el estado del personaje seleccionado franja o precio
    private void establece_estado(int perso)
    {
        if (Globales.percio_chara[perso] == 0)
        {
            muestra_precio("Free", perso_act);
        }
        else
        {
            switch (perso_act)
            {
                case 1:
                    if (esta2bloqueado == true)
                    {
                        muestra_precio("Precio", perso_act);
                    }
                    else
                    {
                        muestra_precio("Unlocked", perso_act);
                    }
                    break;
                case 2:
                    if (esta3bloqueado == true)
                    {
                        muestra_precio("Precio", perso_act);
                    }
                    else
                    {
                        muestra_precio("Unlocked", perso_act);
                    }
                    break;
                case 3:
                    if (esta4bloqueado == true)
                    {
                        muestra_precio("Precio", perso_act);
                    }
                    else
                    {
                        muestra_precio("Unlocked", perso_act);
                    }

                    break;
            }
        }
    }


    //Muestra cuanto vale el personaje actual
    private void muestra_precio(string tipo, int personajillo)
    {
        if (tipo.Equals("Free"))
        {
            franja.SetActive(true);
            franja_unlock.SetActive(false);
            estado.text = "Free";
            estado.color = new Color(255.0f / 255.0f, 227.0f / 255.0f, 60.0f / 255.0f);
            monedilia.SetActive(false);
        }
        else if (tipo.Equals("Precio"))
        {
            franja.SetActive(true);
            franja_unlock.SetActive(false);
            estado.text = Globales.percio_chara[perso_act].ToString();
            estado.color = new Color(1, 1, 1);
            monedilia.SetActive(true);
        }
        else if (tipo.Equals("Unlocked"))
        {
            franja.SetActive(false);
            franja_unlock.SetActive(true);
        }

    }

    //Inicializa el personaje seleccionado
    private void inicia_personaje()
    {
        desactiva_personajes();
        switch (perso_act)
        {
            case 0:
                charas_anim[0].SetActive(true);
                nombrecito.text = "Billy";
                break;
            case 1:
                charas_anim[2].SetActive(true);
                nombrecito.text = "Crock";
                break;
            case 2:
                charas_anim[4].SetActive(true);
                nombrecito.text = "R-Droid";
                break;
            case 3:
                charas_anim[6].SetActive(true);
                nombrecito.text = "Kong";
                break;
            default: break;
        }

        establece_estado(perso_act);
    }

    //SONIDO
    void reproduce_sonido(AudioSource soni)
    {
        if (Globales.sonido == true)
        {
            if (soni.isPlaying == true)
            {
                soni.Stop();
            }
            soni.Play();
        }
    }
    private void desactiva_pantallas()
    {
        pInicio.SetActive(false);
        pMenu.SetActive(false);
        pSettings.SetActive(false);
        pBest.SetActive(false);
        pCharacter.SetActive(false);
    }
    //Comprueba si hay los coinos suficiente y si los hay desbloqueo el personaje, si no hay muestro dialogo correspondiente
    private void compra()
    {
        if (total_coins >= get_precio_objetivo())
        {
            if (perso_act == 1)
            {
                esta2bloqueado = false;
                PlayerPrefs.SetInt("chara2Lock", 0);
            }
            else if (perso_act == 2)
            {
                esta3bloqueado = false;
                PlayerPrefs.SetInt("chara3Lock", 0);
            }
            else if (perso_act == 3)
            {
                esta4bloqueado = false;
                PlayerPrefs.SetInt("chara4Lock", 0);
            }
            //Descontamos y guardamos en PlayerPrefs
            total_coins = total_coins - get_precio_objetivo();
            PlayerPrefs.SetInt("totalCoins", total_coins);
            dinerito.text = total_coins.ToString();

            inicia_personaje();
            emergente_unlock.SetActive(false);
            emergente_insuficiente.SetActive(false);
            personajes.SetActive(true);
            reproduce_sonido(desbloquea_sfx);
        }
        else
        {
            //Diálogo monedas insuficientes
            emergente_unlock.SetActive(false);
            emergente_insuficiente.SetActive(true);
        }
    }

    //Establece con la cadena pasada cual de las pantallas será visible en la interfaz
    private void establece_pantalla(string cad)
    {
        desactiva_pantallas();

        if (cad.Equals("inicio"))
        {
            UnityManager.GetActiveUnityManager.isMain = true;
            contadore = 0;
        }
        else
        {
            UnityManager.GetActiveUnityManager.isMain = false;
        }

        switch (cad)
        {
            case "inicio":
                pInicio.SetActive(true);
                Globales.esInicio = true;
                break;
            case "menu":
                pMenu.SetActive(true);
                Globales.esInicio = false;
                break;
            case "settings":
                pSettings.SetActive(true);
                Globales.esInicio = false;
                break;
            case "best":
                pBest.SetActive(true);
                Globales.esInicio = false;
                break;
            case "character":
                pCharacter.SetActive(true);
                Globales.esInicio = false;
                break;
            case "loading":
                pLoading.SetActive(true);
                Globales.esInicio = false;
                break;
            case "juego":
                pInicio.SetActive(true);
                //Ponemos a false esInicio para que no aparezca el bt_play ni el logo
                Globales.esInicio = false;
                break;
            default: break;
        }
        pantalla_act = cad;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!pantalla_act.Equals("loading"))
            {
                if (pCharacter.activeInHierarchy == true)
                {
                    if (emergente_unlock.activeInHierarchy == true || emergente_insuficiente.activeInHierarchy == true)
                    {
                        emergente_unlock.SetActive(false);
                        personajes.SetActive(true);
                        emergente_insuficiente.SetActive(false);
                    }
                    else if (emergente_unlock.activeInHierarchy == false && emergente_insuficiente.activeInHierarchy == false)
                    {
                        OnBack("character");
                    }
                }
                else if (pMenu.activeInHierarchy == true)
                {
                    OnBack("menu");
                }
                else if (pSettings.activeInHierarchy == true)
                {
                    OnBack("settings");
                }
                else if (pBest.activeInHierarchy == true)
                {
                    OnBack("best");
                }
            }
        }
        if (esta_animando == true)
        {
            tapa_pantalla.SetActive(true);
            tapa_pantalla_chara.SetActive(true);
        }
        else
        {
            tapa_pantalla.SetActive(false);
            tapa_pantalla_chara.SetActive(false);
        }
        //EMERGENTE
        if (Globales.tieneEmergenteVideo == true && ha_pasado_emergenteVideo == false)
        {
            ha_pasado_emergenteVideo = true;
            if (Globales.tipo_emegente_video == 1)
            {
                animacion_entrada("emergente_video");
            }
            else if (Globales.tipo_emegente_video == 2)
            {
                animacion_entrada("emergente_vida");
            }
        }
        Debug.Log(pantalla_act);
    }
    IEnumerator FadeGO()
    {
        yield return new WaitForSeconds(0.3f);
        switch (perso_act)
        {
            case 0:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
                break;
            case 1:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
                break;
            case 2:
                player.transform.GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
                break;
            case 3:
                player.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
                break;
            default: break;
        }
        yield return new WaitForSeconds(0.3f);
        switch (perso_act)
        {
            case 0:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 1:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 2:
                player.transform.GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 3:
                player.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            default: break;
        }

        if (Globales.es_invencible == true)
        {
            StartCoroutine(FadeGO());
        }
        else
        {
            switch (perso_act)
            {
                case 0:
                    player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    break;
                case 1:
                    player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    break;
                case 2:
                    player.transform.GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    break;
                case 3:
                    player.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    break;
                default: break;
            }
        }
    }
    private void continuacion_aleatoria()
    {
        int r = UnityEngine.Random.Range(0, 9);
        if (r == 1 || r == 2)
        {
            Globales.tipo_emegente_video = 1;
        }
        else if (r == 3 || r == 4 || r == 5)
        {
            Globales.tipo_emegente_video = 2;
        }
        else
        {
            Globales.tipo_emegente_video = 0;
        }
        Debug.Log("LA CONTINUACION ES: " + Globales.tipo_emegente_video);
    }
    private void selecciona_chara(int p)
    {
        desactiva_personajes();
        switch (p)
        {
            case 0:
                charas_anim[1].SetActive(true);
                break;
            case 1:
                charas_anim[3].SetActive(true);
                break;
            case 2:
                charas_anim[5].SetActive(true);
                break;
            case 3:
                charas_anim[7].SetActive(true);
                break;
        }

        Globales.personaje = p;
        Debug.Log("seleccionado el personaje: " + Globales.personaje);

        PlayerPrefs.SetInt("selected_character", Globales.personaje);
        reproduce_sonido(desbloquea_sfx);
        WaitAnimSelected();
    }

    //Muestro la publi
    private void muestra_publi()
    {
        contadore = contadore + 1;
        if (contadore % 2 != 0)
        {
            UnityManager.GetActiveUnityManager.ForcePub();
        }
    }

    //MUESTRA EL VIDEO PARA OBTENER LA CONTINUACION
    private void comprueba_continuacion()
    {
        if (video_visto_completo == false)
        {
            OnCancelVideo();
        }
    }

    //INICIO DE LA INTERFAZ

    IEnumerator esperaTimeScale(float time)
    {
        yield return new WaitForSeconds(time);
        Time.timeScale = 1;
        Globales.es_invencible = false;
    }

    public void OnPlay()
    {
        esta_jugando = false;
        reproduce_sonido(pulsa);
        animacion_salida("inicio", "menu");
        continuacion_aleatoria();
        muestra_publi();
    }
    public void OnNewGame()
    {
        reproduce_sonido(pulsa);
        animacion_salida("menu", "character");
        muestra_publi();
    }

    public void OnSettings()
    {
        reproduce_sonido(pulsa);
        animacion_salida("menu", "settings");
        muestra_publi();
    }

    public void OnBest()
    {
        reproduce_sonido(pulsa);
        animacion_salida("menu", "best");
        muestra_publi();
    }
    public void OnBack(string pantalla)
    {
        if (esta_animando == false)
        {
            reproduce_sonido(pulsa);
            switch (pantalla)
            {
                case "menu":
                    animacion_salida("menu", "inicio");
                    contadore = contadore + 1;
                    break;
                case "settings":
                    if (esta_jugando == true)
                    {
                        StartCoroutine(anima(init_back_sett, init2_back_sett, 3500, 0.0f, string.Empty, false, false));
                        StartCoroutine(anima(init_save, init2_save, 3500, 0.5f, string.Empty, false, false));
                        StartCoroutine(anima(init_vibra, init2_vibra, 3500, 1.0f, string.Empty, false, false));
                        StartCoroutine(anima(init_sound, init2_sound, 3500, 1.5f, string.Empty, false, false));
                        StartCoroutine(anima(init_fondo, init2_fondo, 2000, 0.0f, string.Empty, false, false));
                        pSettings.SetActive(false);
                        esta_animando = false;
                        establece_pantalla("juego");
                    }
                    else
                    {
                        animacion_salida("settings", "menu");
                    }
                    break;
                case "best":
                    animacion_salida("best", "menu");
                    break;
                case "character":
                    animacion_salida("character", "menu");
                    contadore = contadore + 1;
                    break;
            }
        }
    }
    public void OnSave()
    {
        reproduce_sonido(pulsa);
        if (sonido_act == true)
        {
            Globales.sonido = true;
            soundSave = 1;
            AudioListener.volume = 1;
        }
        else
        {
            Globales.sonido = false;
            soundSave = 0;
            AudioListener.volume = 0;
        }
        PlayerPrefs.SetInt("sonido", soundSave);

        if (vib_act == true)
        {
            Globales.vibracion = true;
            vibSave = 1;

        }
        else
        {
            Globales.vibracion = false;
            vibSave = 0;
        }
        PlayerPrefs.SetInt("vibracion", vibSave);

        OnBack("settings");
        muestra_publi();
    }
    public void OnSonido()
    {
        reproduce_sonido(pulsa);
        if (sonido_act == true)
        {
            bt_sonido.sprite = sonido_off;
            sonido_act = false;
        }
        else
        {
            bt_sonido.sprite = sonido_on;
            sonido_act = true;
        }
    }
    public void OnVibracion()
    {
        reproduce_sonido(pulsa);
        if (vib_act == true)
        {
            bt_vibracion.sprite = vibra_off;
            vib_act = false;
        }
        else
        {
            bt_vibracion.sprite = vibra_on;
            vib_act = true;
        }
        if (Globales.vibracion == true)
        {
            #if UNITY_EDITOR
            #elif UNITY_ANDROID
            Vibration.Vibrate(100);
            #endif
        }
    }
    public void OnOk()
    {
        OnBack("best");
        muestra_publi();
    }

    public void OnIzq()
    {
        reproduce_sonido(desliza);
        if (perso_act > 0)
        {
            perso_act = perso_act - 1;
        }
        else
        {
            perso_act = 3;
        }
        inicia_personaje();
    }
    public void OnDer()
    {
        reproduce_sonido(desliza);
        if (perso_act < 3)
        {
            perso_act = perso_act + 1;
        }
        else
        {
            perso_act = 0;
        }
        inicia_personaje();
    }
    public void OnOkEmer()
    {
        reproduce_sonido(pulsa);
        OnCancel();
    }
    public void OnUnlock()
    {
        reproduce_sonido(pulsa);
        compra();
    }
    public void OnCancel()
    {
        emergente_unlock.SetActive(false);
        personajes.SetActive(true);
        emergente_insuficiente.SetActive(false);
    }

    public void OnSelect()
    {
        reproduce_sonido(pulsa);
        switch (perso_act)
        {
            case 0:
                selecciona_chara(perso_act);
                break;
            case 1:
                if (esta2bloqueado == true)
                {
                    emergente_unlock.SetActive(true);
                    personajes.SetActive(false);
                    emergente_insuficiente.SetActive(false);
                }
                else
                {
                    selecciona_chara(perso_act);
                }
                break;
            case 2:
                if (esta3bloqueado == true)
                {
                    emergente_unlock.SetActive(true);
                    personajes.SetActive(false);
                    emergente_insuficiente.SetActive(false);
                }
                else
                {
                    selecciona_chara(perso_act);
                }
                break;
            case 3:
                if (esta4bloqueado == true)
                {
                    emergente_unlock.SetActive(true);
                    personajes.SetActive(false);
                    emergente_insuficiente.SetActive(false);
                }
                else
                {
                    selecciona_chara(perso_act);
                }
                break;
        }
    }

    public void OnReinicio()
    {
        ha_pasado_emergenteVideo = false;
        esta_jugando = false;
        animacion_salida("emergente_video", string.Empty);
        animacion_salida("emergente_vida", string.Empty);
        StartCoroutine(espera(1.0f));

        // muestro de nuevo el banner en la interfaz principal
        UnityManager.GetActiveUnityManager.ShowBanner();
        UnityManager.GetActiveUnityManager.isMain = true;
    }

    IEnumerator espera(float time)
    {
        yield return new WaitForSeconds(time);
        TrackGenerator.getInstance().Reset();
        establece_pantalla("inicio");
        animacion_entrada("inicio");
    }
    IEnumerator espera2(float time)
    {
        yield return new WaitForSeconds(time);
        TrackGenerator.getInstance().Reset();

    }


    //SETTINGS------------------------------------------
    //SETTINGS------------------------------------------
    //SETTINGS------------------------------------------
    //SETTINGS------------------------------------------
    //SETTINGS------------------------------------------
    //SETTINGS------------------------------------------
    public void OnSettingsGame()
    {
        reproduce_sonido(pulsa);
        esta_animando = true;
        StartCoroutine(anima(init_fondo, target_fondo, 2000, 0.0f, "settings", false, false));
    }
    public void OnVerVideo()
    {
        video_visto_completo = false;
        video_cerrado = false;
        Time.timeScale = 1;
        if (Globales.sonido == true)
        {
            AudioListener.volume = 0;
        }
        if (AndroidNativeFunctions.isConnectInternet())
        {
            if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().isVideoLoaded())
            {
                GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().ShowAd();
                emergente_continue.SetActive(false);
            }
            else
            {
                UnityManager.GetActiveUnityManager.ForcePub();
                Time.timeScale = 1;
                OnAdReceiveReward();
            }
        }
        else
        {
            emergente_continue.SetActive(false);
            AndroidNativeFunctions.ShowToast("There is no network connection");
            OnCancelVideo();
        }
    }
    public void OnYes()
    {
        Globales.tipo_emegente_video = 0;
        Globales.tieneEmergenteVideo = false;
        Time.timeScale = 1;
        if (Globales.sonido == true)
        {
            AudioListener.volume = 1;
        }
        emergente_continue.SetActive(false);
        StartCoroutine(inmune(3));
    }
    public void OnCancelVideo()
    {
        emergente_continue.SetActive(false);
        Globales.tipo_emegente_video = 0;
        Globales.tieneEmergenteVideo = false;
        Time.timeScale = 1;
        if (Globales.sonido == true)
        {
            AudioListener.volume = 1;
        }
        GO_gameover.GetComponent<GameState>().ExecuteAll();
        Globales.es_invencible = false;
        StartCoroutine(esperaTimeScale(0.6f));
    }
    public void OnPlayGame()
    {
        Time.timeScale = 1;
        continuacion_aleatoria();
        StartCoroutine(espera2(1.0f));
        ha_pasado_emergenteVideo = false;
        animacion_salida("emergente_video", string.Empty);
        animacion_salida("emergente_vida", string.Empty);
    }

    //TODAS LAS ANIMACIONES
    private void animacion_entrada(string cad)
    {
        esta_animando = true;
        switch (cad)
        {
            case "emergente_video":
                StartCoroutine(anima(init_ventanaVideo, target_ventanaVideo, 3000, 0.0f, string.Empty, true, false));
                esta_animando = false;
                break;
            case "emergente_vida":
                StartCoroutine(anima(init_ventanaVida, target_ventanaVida, 3000, 0.0f, string.Empty, true, false));
                esta_animando = false;
                break;
            case "inicio":
                StartCoroutine(anima(init_bt_play, target_bt_play, 500, 4.0f, string.Empty, true, true));
                esta_animando = false;
                break;
            case "menu":
                StartCoroutine(anima(init_sett, target_sett, 3000, 0.3f, string.Empty, true, false));
                StartCoroutine(anima(init_best, target_best, 3000, 0.6f, string.Empty, true, false));
                StartCoroutine(anima(init_newgame, target_newgame, 3000, 0.9f, string.Empty, true, false));
                StartCoroutine(anima(init_back_menu, target_back_menu, 3000, 1.2f, string.Empty, true, false));
                WaitDesbloquea(1.5f);
                break;
            case "settings":
                StartCoroutine(anima(init_sound, target_sound, 3000, 0.3f, string.Empty, true, false));
                StartCoroutine(anima(init_vibra, target_vibra, 3000, 0.7f, string.Empty, true, false));
                StartCoroutine(anima(init_save, target_save, 3000, 1.2f, string.Empty, true, false));
                StartCoroutine(anima(init_back_sett, target_back_sett, 3000, 1.7f, string.Empty, true, false));
                WaitDesbloquea(2.0f);
                break;
            case "best":
                best = PlayerPrefs.GetInt("highscore", 0);
                total_score = PlayerPrefs.GetInt("totalScore", 0);
                total_coins = PlayerPrefs.GetInt("totalCoins", 0);
                txt_best.text = best.ToString();
                txt_score.text = total_score.ToString();
                txt_coins.text = total_coins.ToString();
                StartCoroutine(anima(init_zBest, target_zBest, 3000, 0.3f, string.Empty, true, false));
                StartCoroutine(anima(init_zTotal, target_zTotal, 3000, 0.7f, string.Empty, true, false));
                StartCoroutine(anima(init_zCoins, target_zCoins, 3000, 0.7f, string.Empty, true, false));
                StartCoroutine(anima(init_btOk, target_btOk, 3000, 1.1f, string.Empty, true, false));
                StartCoroutine(anima(init_back_best, target_back_best, 3000, 1.5f, string.Empty, true, false));
                WaitDesbloquea(2.0f);
                break;
            case "character":
                total_coins = PlayerPrefs.GetInt("totalCoins", 0);
                dinerito.text = total_coins.ToString();
                StartCoroutine(anima(init_nombre, target_nombre, 500, 0.1f, string.Empty, true, false));
                StartCoroutine(anima(init_saca, target_saca, 500, 0.5f, string.Empty, true, false));
                StartCoroutine(anima(init_fle_izq, target_fle_izq, 500, 0.8f, string.Empty, true, false));
                StartCoroutine(anima(init_fle_der, target_fle_der, 500, 0.8f, string.Empty, true, false));
                StartCoroutine(anima(init_franja, target_franja, 500, 1.1f, string.Empty, true, false));
                StartCoroutine(anima(init_bt_select, target_bt_select, 500, 1.6f, string.Empty, true, false));
                StartCoroutine(anima(init_back_chara, target_back_chara, 500, 2.0f, string.Empty, true, false));
                WaitDesbloquea(2.0f);
                break;
            case "loading":
                StartCoroutine(anima(init_loading, target_loading, 1000, 0.0f, string.Empty, true, false));
                esta_animando = false;
                break;
            default: break;
        }
    }
    private void animacion_salida(string cad_salida, string cad_entrada)
    {
        esta_animando = true;
        switch (cad_salida)
        {
            case "emergente_video":
                StartCoroutine(anima(init_ventanaVideo, init2_ventanaVideo, 3500, 0.0f, string.Empty, true, false));
                esta_animando = false;
                break;
            case "emergente_vida":
                StartCoroutine(anima(init_ventanaVida, init2_ventanaVida, 3500, 0.0f, string.Empty, true, false));
                esta_animando = false;
                break;
            case "inicio":
                StartCoroutine(anima(init_fondo, target_fondo, 2000, 0.0f, "menu", false, false));
                esta_animando = false;
                break;
            case "menu":
                StartCoroutine(anima(init_back_menu, init2_back_menu, 3500, 0.0f, string.Empty, true, false));
                StartCoroutine(anima(init_newgame, init2_newgame, 3500, 0.2f, string.Empty, true, false));
                StartCoroutine(anima(init_best, init2_best, 3500, 0.5f, string.Empty, true, false));
                if (cad_entrada.Equals("inicio"))
                {
                    StartCoroutine(anima(init_sett, init2_sett, 3500, 0.9f, string.Empty, true, false));
                    StartCoroutine(anima(init_fondo, init2_fondo, 3500, 1.1f, cad_entrada, false, false));
                    WaitDesbloquea(2.0f);
                }
                else
                {
                    StartCoroutine(anima(init_sett, init2_sett, 3500, 0.9f, cad_entrada, true, false));
                    WaitDesbloquea(2.0f);
                }
                break;
            case "settings":
                StartCoroutine(anima(init_back_sett, init2_back_sett, 3500, 0.0f, string.Empty, true, false));
                StartCoroutine(anima(init_save, init2_save, 3500, 0.5f, string.Empty, true, false));
                StartCoroutine(anima(init_vibra, init2_vibra, 3500, 1.0f, string.Empty, true, false));
                StartCoroutine(anima(init_sound, init2_sound, 3500, 1.5f, cad_entrada, true, false));
                WaitDesbloquea(2.0f);
                break;
            case "best":
                StartCoroutine(anima(init_back_best, init2_back_best, 3500, 0.0f, string.Empty, true, false));
                StartCoroutine(anima(init_btOk, init2_btOk, 3500, 0.5f, string.Empty, true, false));
                StartCoroutine(anima(init_zCoins, init2_zCoins, 3500, 0.8f, string.Empty, true, false));
                StartCoroutine(anima(init_zTotal, init2_zTotal, 3500, 0.8f, string.Empty, true, false));
                StartCoroutine(anima(init_zBest, init2_zBest, 3500, 1.1f, cad_entrada, true, false));
                WaitDesbloquea(2.0f);
                break;
            case "character":
                StartCoroutine(anima(init_back_chara, init2_back_chara, 500, 0.0f, string.Empty, true, false));
                StartCoroutine(anima(init_bt_select, init2_bt_select, 500, 0.5f, string.Empty, true, false));
                StartCoroutine(anima(init_franja, init2_franja, 500, 0.8f, string.Empty, true, false));
                StartCoroutine(anima(init_fle_der, init2_fle_der, 500, 1.1f, string.Empty, true, false));
                StartCoroutine(anima(init_fle_izq, init2_fle_izq, 500, 1.1f, string.Empty, true, false));
                StartCoroutine(anima(init_saca, init2_saca, 500, 1.6f, string.Empty, true, false));
                StartCoroutine(anima(init_nombre, init2_nombre, 500, 1.6f, cad_entrada, true, false));
                WaitDesbloquea(2.0f);
                break;
            default: break;
        }
    }
    IEnumerator anima(GameObject init, GameObject target, float speed, float time, string cad, bool suena, bool es_inicio)
    {
        yield return new WaitForSeconds(time);
        if (es_inicio)
        {
            if (primera_entrada_inicio)
            {
                primera_entrada_inicio = false;
                if (suena)
                {
                    reproduce_sonido(desliza);
                }
            }
        }
        else
        {
            if (suena)
            {
                reproduce_sonido(desliza);
            }
        }
        if (init.transform.position != target.gameObject.transform.position)
        {
            init.SetActive(true);
            while (Vector3.Distance(init.transform.position, target.gameObject.transform.position) > 1)
            {

                init.transform.position = Vector3.MoveTowards(init.transform.position, target.gameObject.transform.position, Time.deltaTime * speed);
                yield return new WaitForSeconds(0.01f);
            }
            init.transform.position = target.gameObject.transform.position;
        }

        if (cad.Equals(string.Empty) == false)
        {
            establece_pantalla(cad);
            animacion_entrada(cad);
            if (cad.Equals("character"))
            {
                canvasNormal.SetActive(false);
                canvasCharas.SetActive(true);
                CameraCharacter.SetActive(true);
                camara_pers.SetActive(true);
            }
            else
            {
                canvasNormal.SetActive(true);
                canvasCharas.SetActive(false);
                CameraCharacter.SetActive(false);
                camara_pers.SetActive(false);
            }
        }
    }
    private void WaitDesbloquea(float time)
    {
        StartCoroutine(_waitdesbloquea(time));
    }
    IEnumerator _waitdesbloquea(float time)
    {
        yield return new WaitForSeconds(time);
        esta_animando = false;
    }
    private void WaitAnimSelected()
    {
        StartCoroutine(_waitanimselected());
    }
    IEnumerator _waitanimselected()
    {
        yield return new WaitForSeconds(2.0f);
        personajes.SetActive(false);

        TrackGenerator.getInstance().Reset();
        GO_inicia_caldero.GetComponent<GameState>().ExecuteAll();
        UnityManager.GetActiveUnityManager.HideBanner();
        muestra_publi();
        if (primer_loading)
        {
            primer_loading = false;
            animacion_entrada("loading");
            establece_pantalla("loading");
            WaitLoading(5.0f);
        }
        else
        {
            StartCoroutine(empieza_juego());
        }
    }
    IEnumerator inmune(float time)
    {
        StartCoroutine(FadeGO());
        yield return new WaitForSeconds(time);
        Globales.es_invencible = false;
        switch (perso_act)
        {
            case 0:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 1:
                player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 2:
                player.transform.GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 3:
                player.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            default: break;
        }
    }

    public void WaitLoading(float seconds)
    {
        StartCoroutine(_wait_loading(seconds));
    }
    IEnumerator _wait_loading(float time)
    {
        for (int i = 0; i < 100; i++)
        {
            if (i % 2 == 0)
            {
                porcentajer.text = i + "%";
            }
            yield return new WaitForSeconds(time / 100);
        }
        porcentajer.text = "100%";
        //ESTABLECE PANTALLA JUEGO
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(anima(init_fondo, init2_fondo, 8000, 0.0f, string.Empty, false, true));
        logo_inicio.SetActive(false);
        StartCoroutine(anima(init_bt_play, init2_bt_play, 8000, 0.0f, string.Empty, false, true));
        canvasNormal.SetActive(true);
        canvasCharas.SetActive(false);
        CameraCharacter.SetActive(false);
        camara_pers.SetActive(false);
        //ESPERA OBLIGATORIA PARA SINCRONIZAR CON SETPOS DE init_fondo
        yield return new WaitForSeconds(1.0f);
        establece_pantalla("juego");
        StartCoroutine(anima(init_ready, target_ready, 3000, 0.1f, string.Empty, true, false));
        StartCoroutine(anima(init_ready, init2_ready, 3000, 1.0f, string.Empty, false, false));
        StartCoroutine(anima(init_run, target_run, 3000, 2.0f, string.Empty, true, false));
        StartCoroutine(anima(init_run, init2_run, 3000, 3.0f, string.Empty, false, false));
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(anima(init_loading, init2_loading, 8000, 0.0f, string.Empty, false, false));
        StartCoroutine(anima(init_fondo, init2_fondo, 8000, 0.0f, string.Empty, false, true));
        reproduce_sonido(silbato);
        TrackGenerator.getInstance().Reset();
        GO_inicia_juego.GetComponent<GameState>().ExecuteAll();
        esta_jugando = true;
        personajes.SetActive(true);
        inicia_personaje();
        StartCoroutine(anima(init_back_chara, init2_back_chara, 500, 0.0f, string.Empty, false, false));
        StartCoroutine(anima(init_bt_select, init2_bt_select, 500, 0.5f, string.Empty, false, false));
        StartCoroutine(anima(init_franja, init2_franja, 500, 0.8f, string.Empty, false, false));
        StartCoroutine(anima(init_fle_der, init2_fle_der, 500, 1.1f, string.Empty, false, false));
        StartCoroutine(anima(init_fle_izq, init2_fle_izq, 500, 1.1f, string.Empty, false, false));
        StartCoroutine(anima(init_saca, init2_saca, 500, 1.6f, string.Empty, false, false));
        StartCoroutine(anima(init_nombre, init2_nombre, 500, 1.6f, string.Empty, false, false));
    }
    IEnumerator empieza_juego()
    {
        StartCoroutine(anima(init_fondo, init2_fondo, 8000, 0.0f, string.Empty, false, true));
        logo_inicio.SetActive(false);
        StartCoroutine(anima(init_bt_play, init2_bt_play, 8000, 0.0f, string.Empty, false, true));
        canvasNormal.SetActive(true);
        canvasCharas.SetActive(false);
        CameraCharacter.SetActive(false);
        camara_pers.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        establece_pantalla("juego");
        StartCoroutine(anima(init_ready, target_ready, 3000, 0.1f, string.Empty, true, false));
        StartCoroutine(anima(init_ready, init2_ready, 3000, 1.0f, string.Empty, false, false));
        StartCoroutine(anima(init_run, target_run, 3000, 2.0f, string.Empty, true, false));
        StartCoroutine(anima(init_run, init2_run, 3000, 3.0f, string.Empty, false, false));
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(anima(init_loading, init2_loading, 8000, 0.0f, string.Empty, false, false));
        StartCoroutine(anima(init_fondo, init2_fondo, 8000, 0.0f, string.Empty, false, true));
        reproduce_sonido(silbato);
        TrackGenerator.getInstance().Reset();
        GO_inicia_juego.GetComponent<GameState>().ExecuteAll();
        esta_jugando = true;
        personajes.SetActive(true);
        inicia_personaje();
        StartCoroutine(anima(init_back_chara, init2_back_chara, 500, 0.0f, string.Empty, false, false));
        StartCoroutine(anima(init_bt_select, init2_bt_select, 500, 0.5f, string.Empty, false, false));
        StartCoroutine(anima(init_franja, init2_franja, 500, 0.8f, string.Empty, false, false));
        StartCoroutine(anima(init_fle_der, init2_fle_der, 500, 1.1f, string.Empty, false, false));
        StartCoroutine(anima(init_fle_izq, init2_fle_izq, 500, 1.1f, string.Empty, false, false));
        StartCoroutine(anima(init_saca, init2_saca, 500, 1.6f, string.Empty, false, false));
        StartCoroutine(anima(init_nombre, init2_nombre, 500, 1.6f, string.Empty, false, false));
    }
    #region AD REWARD LISTENER

    // ved se lo ha visto completo?
    public void OnAdReceiveReward()
    {
        video_visto_completo = true;
        emergente_continue.SetActive(false);
        OnYes();
        Time.timeScale = 1;
    }

    // ved se ha cerrado el video ?
    public void OnAdCloseReward()
    {
        video_cerrado = true;
        emergente_continue.SetActive(false);
        comprueba_continuacion();
    }



    //todos los errores del video Reward
    public void onErrorReward(string err)
    {
    }

    #endregion
}
