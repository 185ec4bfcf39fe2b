using UnityEngine;
using TMPro;

public class gameManager : MonoBehaviour
{
    public TextMeshPro txt; 

    // Start is called before the first frame update
    void Start()
    {
        // Fixed label text set once at start.
        txt.text = "5";
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
