// Sustituto de los anuncios (el video con recompensa de AdMob y el gestor de banner y pantalla completa):
// no muestra anuncios, escribe lo que se veria. El video siempre esta cargado y siempre se ve entero.
using System;
using UnityEngine;

public class AdMobVideoRewardScript : MonoBehaviour
{
    public interface IAdMobVideoRewardListener
    {
        void OnAdReceiveReward();
        void OnAdCloseReward();
        void onErrorReward(string err);
    }

    public IAdMobVideoRewardListener Listener;

    public bool isVideoLoaded()
    {
        return true;
    }

    public void ShowAd()
    {
        Console.WriteLine("[ad] rewarded video plays to the end");
        Listener.OnAdReceiveReward();
        Listener.OnAdCloseReward();
    }
}

public class UnityManager
{
    private static UnityManager activo = new UnityManager();

    public static UnityManager GetActiveUnityManager
    {
        get { return activo; }
    }

    public bool isMain;

    public void ShowBanner()
    {
        Console.WriteLine("[ad] banner shown");
    }

    public void HideBanner()
    {
        Console.WriteLine("[ad] banner hidden");
    }

    public void ForcePub()
    {
        Console.WriteLine("[ad] full-screen ad shown");
    }
}
