using UnityEngine;

//Un estado del juego: al ejecutarlo enciende y apaga los objetos que le da la escena
public class GameState : MonoBehaviour
{
    public GameObject[] activar = new GameObject[0];
    public GameObject[] desactivar = new GameObject[0];

    public void ExecuteAll()
    {
        foreach (GameObject objeto in activar)
        {
            objeto.SetActive(true);
        }
        foreach (GameObject objeto in desactivar)
        {
            objeto.SetActive(false);
        }
    }
}
