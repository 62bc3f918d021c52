/*
 * One test per menu job, each starting from a fresh save and following a player's path through the
 * controller: the start screen, the menu and its sliding screens, settings, best scores, the
 * character carousel with unlocking, the first race with its loading screen, and the continuation
 * after a crash. Saved values are checked in PlayerPrefs, what is on screen through the
 * controller's objects and texts, and sounds, ads, toasts and buzzes by counting console lines.
 * Waits are game seconds, so the results do not depend on the machine's speed, except the video
 * test, which reads the host's network state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

//Una prueba por cada trabajo del menu
public class Trabajos : Prueba
{
    [Fact]
    public void Inicio_recupera_lo_guardado_y_desliza_el_boton_play()
    {
        // Index 2 in the price order is R-Droid, whose lock key is chara3Lock (the key number is
        // the index plus one), so the unlocked strip is shown.
        Abre("sonido=0", "vibracion=0", "selected_character=2", "highscore=7", "totalScore=90", "totalCoins=40", "chara3Lock=0");
        Assert.Equal("sonido_off", control.bt_sonido.sprite.name);
        Assert.Equal("vibra_off", control.bt_vibracion.sprite.name);
        Assert.Equal(0, AudioListener.volume);
        // The coin total appears twice, in the best screen and in the character screen's counter.
        Assert.Equal(new[] { "7", "90", "40", "40" }, new[] { control.txt_best.text, control.txt_score.text, control.txt_coins.text, control.dinerito.text });
        Assert.Equal("R-Droid", control.nombrecito.text);
        // Display models follow the index doubled: Crock 2, R-Droid 4, Kong 6.
        Assert.True(control.charas_anim[4].activeSelf);
        Assert.True(control.franja_unlock.activeSelf);
        Assert.True(control.pInicio.activeSelf);
        // The controller registers itself as the rewarded video listener during its start.
        Assert.Same(control, GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener);
        // The play button starts 300 units above its target and takes under five seconds to slide
        // in.
        Assert.False(EnSitio(control.init_bt_play, control.target_bt_play));
        Espera(5);
        Assert.True(EnSitio(control.init_bt_play, control.target_bt_play));
    }

    [Fact]
    public void Play_lleva_al_menu_con_anuncio_y_sortea_la_continuacion()
    {
        Abre();
        control.OnPlay();
        Assert.Equal(1, Veces("[ad] full-screen ad shown"));
        Espera(2);
        Assert.True(control.pMenu.activeSelf);
        Assert.False(control.pInicio.activeSelf);
        HashSet<int> tipos = new HashSet<int>();
        // OnPlay draws the continuation type on each press; 200 draws make it practically certain
        // that 0, 1 and 2 all turn up.
        for (int i = 0; i < 200; i++)
        {
            control.OnPlay();
            tipos.Add(Globales.tipo_emegente_video);
        }
        Assert.Equal(new[] { 0, 1, 2 }, tipos.OrderBy(t => t));
    }

    [Fact]
    public void Menu_desliza_a_cada_pantalla_y_vuelve_con_back_o_escape()
    {
        Abre();
        AlMenu();
        control.OnSettings();
        Espera(4);
        Assert.True(control.pSettings.activeSelf);
        control.OnBack("settings");
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
        control.OnBest();
        Espera(4);
        Assert.True(control.pBest.activeSelf);
        Escape();
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
        control.OnNewGame();
        Espera(4);
        // The character screen turns on its own canvas and camera, which the saved scene keeps
        // off.
        Assert.True(control.pCharacter.activeSelf && control.canvasCharas.activeSelf && control.CameraCharacter.activeSelf);
        Escape();
        Espera(4);
        Assert.True(control.pMenu.activeSelf && control.canvasNormal.activeSelf);
        Assert.False(control.canvasCharas.activeSelf);
        // Escape from the menu goes back to the start screen.
        Escape();
        Espera(4);
        Assert.True(control.pInicio.activeSelf);
    }

    [Fact]
    public void Ajustes_cambian_los_botones_y_save_los_guarda()
    {
        Abre();
        AlMenu();
        control.OnSettings();
        Espera(4);
        control.OnSonido();
        control.OnVibracion();
        Assert.Equal("sonido_off", control.bt_sonido.sprite.name);
        Assert.Equal("vibra_off", control.bt_vibracion.sprite.name);
        // The two toggles together write a single buzz line.
        Assert.Equal(1, Veces("[buzz]"));
        control.OnSave();
        // OnSave stores both switches and applies the volume at once; the return to the menu
        // happens over the next slide.
        Assert.Equal(0, PlayerPrefs.GetInt("sonido", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("vibracion", 1));
        Assert.Equal(0, AudioListener.volume);
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
    }

    [Fact]
    public void Best_muestra_lo_guardado_y_ok_vuelve()
    {
        Abre();
        // Written after the scene loaded, these values must still show, so the best screen reads
        // them when it opens.
        PlayerPrefs.SetInt("highscore", 12);
        PlayerPrefs.SetInt("totalScore", 300);
        PlayerPrefs.SetInt("totalCoins", 45);
        AlMenu();
        control.OnBest();
        Espera(4);
        Assert.True(control.pBest.activeSelf);
        Assert.Equal(new[] { "12", "300", "45" }, new[] { control.txt_best.text, control.txt_score.text, control.txt_coins.text });
        control.OnOk();
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
    }

    [Fact]
    public void Personajes_dan_la_vuelta_con_nombre_modelo_y_precio()
    {
        // Kong is unlocked by chara4Lock=0; left from Billy wraps to Kong and right from Kong
        // wraps back to Billy.
        Abre("totalCoins=60", "chara4Lock=0");
        APersonajes();
        Assert.Equal("60", control.dinerito.text);
        control.OnIzq();
        Assert.Equal("Kong", control.nombrecito.text);
        Assert.True(control.charas_anim[6].activeSelf);
        Assert.True(control.franja_unlock.activeSelf);
        Assert.False(control.franja.activeSelf);
        control.OnDer();
        Assert.Equal("Billy", control.nombrecito.text);
        // Billy's price of 0 shows as "Free" with the coin icon hidden, while Crock shows 250 with
        // it.
        Assert.Equal("Free", control.estado.text);
        Assert.False(control.monedilia.activeSelf);
        control.OnDer();
        Assert.Equal("Crock", control.nombrecito.text);
        Assert.True(control.charas_anim[2].activeSelf);
        Assert.Equal("250", control.estado.text);
        Assert.True(control.monedilia.activeSelf);
    }

    [Fact]
    public void Desbloquear_con_monedas_guarda_el_candado_y_las_monedas()
    {
        Abre("totalCoins=300");
        APersonajes();
        control.OnDer();
        control.OnSelect();
        Assert.True(control.emergente_unlock.activeSelf);
        Assert.False(control.personajes.activeSelf);
        control.OnUnlock();
        Assert.Equal(0, PlayerPrefs.GetInt("chara2Lock", 1));
        // 300 coins minus Crock's 250 leaves 50, saved and shown.
        Assert.Equal(50, PlayerPrefs.GetInt("totalCoins", 0));
        Assert.Equal("50", control.dinerito.text);
        Assert.True(control.franja_unlock.activeSelf);
        Assert.False(control.emergente_unlock.activeSelf);
        Assert.True(control.personajes.activeSelf);
        Assert.Equal(1, Veces("[sound] desbloquea_sfx"));
    }

    [Fact]
    public void Elegir_la_primera_vez_pasa_por_la_carga_y_empieza_la_carrera()
    {
        Abre();
        APersonajes();
        // The track generator sits at z 10 with pieces 30 long, so a reset lays them at 10, 40 and
        // 70.
        GameObject[] piezas = TrackGenerator.getInstance().piezas;
        control.OnSelect();
        Assert.Equal(0, PlayerPrefs.GetInt("selected_character", -1));
        Assert.True(control.charas_anim[1].activeSelf);
        // By 2.1 seconds the caldero is active (Find sees only active objects), the banner is
        // hidden and loading has begun.
        Espera(2.1f);
        Assert.NotNull(GameObject.Find("caldero"));
        Assert.Equal(1, Veces("[ad] banner hidden"));
        Assert.True(control.pLoading.activeSelf);
        Espera(2.5f);
        // About half loaded after 2.5 seconds, full after 5.
        Assert.InRange(int.Parse(control.porcentajer.text.TrimEnd('%')), 40, 60);
        Espera(2.5f);
        Assert.Equal("100%", control.porcentajer.text);
        Assert.False(control.player.activeSelf);
        // Moving a piece away before the race starts checks that the start resets the track,
        // bringing it back to (0, 0, 40).
        piezas[1].transform.position = new Vector3(5, 0, 900);
        Espera(5);
        Assert.True(control.pInicio.activeSelf);
        Assert.False(Globales.esInicio);
        Assert.True(control.player.activeSelf);
        Assert.Equal(1, Veces("[sound] silbato"));
        Assert.Equal(new[] { 10f, 40f, 70f }, piezas.Select(p => p.transform.position.z));
        Assert.Equal(new Vector3(0, 0, 40), piezas[1].transform.position);
    }

    [Fact]
    public void Ajustes_durante_la_carrera_vuelven_al_juego()
    {
        Abre();
        Carrera();
        control.OnSettingsGame();
        Espera(4);
        Assert.True(control.pSettings.activeSelf);
        control.OnBack("settings");
        // Back in a race returns at once to the game screen without a slide; OnSave below does the
        // same.
        Assert.False(control.pSettings.activeSelf);
        Assert.True(control.pInicio.activeSelf);
        control.OnSettingsGame();
        Espera(4);
        control.OnSave();
        Assert.False(control.pSettings.activeSelf);
        Assert.True(control.pInicio.activeSelf);
    }

    [Fact]
    public void Ver_el_video_sigue_la_carrera_con_parpadeo_invencible()
    {
        Abre();
        Carrera();
        Choca(1);
        Assert.True(EnSitio(control.init_ventanaVideo, control.target_ventanaVideo));
        control.OnVerVideo();
        // The rewarded path needs the machine's network; without it the test checks the no-network
        // toast instead.
        if (!AndroidNativeFunctions.isConnectInternet())
        {
            Assert.Equal(1, Veces("[toast] There is no network connection"));
            return;
        }
        Assert.Equal(1, Veces("[ad] rewarded video plays to the end"));
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Globales.tieneEmergenteVideo);
        // Child 1 of the player is modelos (0 is sombra), then modelo and its malla, one of the
        // meshes that blink.
        SkinnedMeshRenderer malla = control.player.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>();
        Espera(0.4f);
        // At 0.4 seconds the mesh is in an off phase of the blink; after 3.4 seconds it is back on
        // and invincibility has ended.
        Assert.False(malla.enabled);
        Espera(3);
        Assert.True(malla.enabled);
        Assert.False(Globales.es_invencible);
        Assert.True(control.player.activeSelf);
    }

    [Fact]
    public void Sin_red_ver_el_video_avisa_y_termina_la_partida()
    {
        Abre();
        Carrera();
        Choca(1);
        // Set after the crash so only the video check sees no network; Dispose turns it back off.
        AndroidNativeFunctions.sinRed = true;
        control.OnVerVideo();
        Assert.Equal(1, Veces("[toast] There is no network connection"));
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Globales.tieneEmergenteVideo);
        Assert.False(control.player.activeSelf);
    }

    [Fact]
    public void Tras_la_carrera_reinicio_vuelve_al_inicio_y_jugar_otra_vez_recoloca_la_pista()
    {
        Abre();
        Carrera();
        Choca(2);
        control.OnCancelVideo();
        GameObject[] piezas = TrackGenerator.getInstance().piezas;
        piezas[0].transform.position = new Vector3(0, 0, 500);
        // A new run resets the track, putting piece 0 back at z 10 from 500, and slides the life
        // window away.
        control.OnPlayGame();
        Espera(1.1f);
        Assert.Equal(new Vector3(0, 0, 10), piezas[0].transform.position);
        Assert.False(EnSitio(control.init_ventanaVida, control.target_ventanaVida));
        control.OnReinicio();
        // Restarting shows the banner once; after 1.1 seconds the start screen is back with
        // esInicio set, and the play button slides in again.
        Assert.Equal(1, Veces("[ad] banner shown"));
        Espera(1.1f);
        Assert.True(control.pInicio.activeSelf);
        Assert.True(Globales.esInicio);
        Espera(5);
        Assert.True(EnSitio(control.init_bt_play, control.target_bt_play));
    }
}
