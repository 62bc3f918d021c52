/*
 * Each test opens the game with its own save file, drives the controller through the Prueba
 * helpers and checks one rule the main flows depend on, by reading screen flags, saved keys and
 * the console lines of sounds and ads. Timings are in game seconds run through Motor, with about
 * four seconds allowed for a slide to finish.
 */
using UnityEngine;
using Xunit;

//Las reglas y ramas en que se apoyan los trabajos
public class Ramas : Prueba
{
    [Fact]
    public void Escape_en_personajes_cierra_primero_el_emergente()
    {
        Abre();
        APersonajes();
        // One step right from Billy is Crock, locked by default, so OnSelect opens the unlock
        // popup instead of starting a race.
        control.OnDer();
        control.OnSelect();
        Escape();
        Assert.False(control.emergente_unlock.activeSelf);
        Assert.True(control.personajes.activeSelf);
        Espera(4);
        Assert.True(control.pCharacter.activeSelf);
        Escape();
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
    }

    [Fact]
    public void Back_no_hace_nada_mientras_corre_un_deslizamiento()
    {
        Abre();
        AlMenu();
        control.OnSettings();
        // A single frame leaves the slide running, so the OnBack below must be ignored: five
        // seconds later settings are still shown.
        Motor.Fotograma();
        Assert.True(control.tapa_pantalla.activeSelf);
        control.OnBack("settings");
        Espera(5);
        Assert.True(control.pSettings.activeSelf);
        Assert.False(control.tapa_pantalla.activeSelf);
    }

    [Fact]
    public void Back_sin_save_deja_lo_guardado()
    {
        Abre();
        AlMenu();
        control.OnSettings();
        Espera(4);
        control.OnSonido();
        control.OnBack("settings");
        Espera(4);
        Assert.True(control.pMenu.activeSelf);
        // The default of 1 means the key is either missing or still 1, so sound stays on without
        // OnSave.
        Assert.Equal(1, PlayerPrefs.GetInt("sonido", 1));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void Desbloquear_sin_monedas_suficientes_muestra_el_emergente_insuficiente()
    {
        Abre("totalCoins=100");
        APersonajes();
        control.OnDer();
        control.OnSelect();
        control.OnUnlock();
        Assert.True(control.emergente_insuficiente.activeSelf);
        Assert.False(control.emergente_unlock.activeSelf);
        // chara2Lock is Crock's lock; 100 coins are below his price of 250, so it stays 1 and the
        // coin count is unchanged.
        Assert.Equal(1, PlayerPrefs.GetInt("chara2Lock", 1));
        Assert.Equal("100", control.dinerito.text);
        control.OnOkEmer();
        Assert.False(control.emergente_insuficiente.activeSelf);
        Assert.True(control.personajes.activeSelf);
    }

    [Fact]
    public void El_anuncio_sale_una_pulsacion_si_y_otra_no_y_la_cuenta_empieza_de_nuevo_en_el_inicio()
    {
        Abre();
        AlMenu();
        control.OnBest();
        // AlMenu's OnPlay was the press that showed the first ad, so OnBest is a press without
        // one.
        Assert.Equal(1, Veces("[ad] full-screen ad shown"));
        Espera(4);
        Escape();
        Espera(4);
        // Back from the menu reaches the start screen, where the count restarts, so the next
        // OnPlay shows an ad again.
        control.OnBack("menu");
        Espera(4);
        control.OnPlay();
        Assert.Equal(2, Veces("[ad] full-screen ad shown"));
    }

    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    [InlineData(2, false, true)]
    public void Cada_tipo_de_continuacion_desliza_su_ventana(int tipo, bool video, bool vida)
    {
        Abre();
        Choca(tipo);
        Assert.Equal(video, EnSitio(control.init_ventanaVideo, control.target_ventanaVideo));
        Assert.Equal(vida, EnSitio(control.init_ventanaVida, control.target_ventanaVida));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Solo_el_video_visto_entero_evita_el_fin_de_partida(bool recompensa)
    {
        Abre();
        Carrera();
        Choca(1);
        if (recompensa)
        {
            control.OnAdReceiveReward();
        }
        // Closing without the reward ends the game, turning the player off, and the popup flag is
        // cleared either way.
        control.OnAdCloseReward();
        Assert.Equal(recompensa, control.player.activeSelf);
        Assert.False(Globales.tieneEmergenteVideo);
    }

    [Fact]
    public void Elegir_otra_vez_va_derecho_al_juego_sin_carga()
    {
        Abre();
        Carrera();
        control.OnCancelVideo();
        control.OnReinicio();
        // Six seconds are enough for the second selection, half of what Carrera waits, and the
        // whistle plays once per race, two in all.
        Espera(6);
        APersonajes();
        control.OnSelect();
        Espera(6);
        Assert.True(control.player.activeSelf);
        Assert.Equal(2, Veces("[sound] silbato"));
    }
}
