/*
 * Holds one word-search cell's letter and grid position, shows the letter, and hands the cell to
 * SopaDeLetras.Instance.SeleccionarLetra when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetraCelda : MonoBehaviour
{
    public int fila;
    public int columna;
    public char letra;

    private Button boton;
    public Text texto;

    void Start()
    {
        // Needs a Button on the same object, and clicks do nothing until Start has added the
        // listener.
        boton = GetComponent<Button>();
        boton.onClick.AddListener(Seleccionar);
    }

    public void Inicializar(char letra, int fila, int columna)
    {
        this.letra = letra;
        this.fila = fila;
        this.columna = columna;
        texto.text = letra.ToString();
    }

    private void Seleccionar()
    {
        SopaDeLetras.Instance.SeleccionarLetra(this);
    }
}
