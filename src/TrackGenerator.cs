using UnityEngine;

//Genera la pista con sus piezas, una detras de otra desde su propia posicion
public class TrackGenerator : MonoBehaviour
{
    private static TrackGenerator instancia;

    public GameObject[] piezas = new GameObject[0];
    public float largo_pieza = 30;

    void Awake()
    {
        instancia = this;
    }

    public static TrackGenerator getInstance()
    {
        return instancia;
    }

    //Vuelve a colocar la pista desde el principio
    public void Reset()
    {
        Vector3 inicio = transform.position;
        for (int i = 0; i < piezas.Length; i++)
        {
            piezas[i].transform.position = new Vector3(inicio.x, inicio.y, inicio.z + largo_pieza * i);
        }
    }
}
