using UnityEngine;
using TMPro;

public class ball : MonoBehaviour
{
    private SpriteRenderer sr;
    public TextMeshPro txt;
    public float speed;
    public bool prime = true;
    private int number;
    public float yLimit;
    private AudioSource fail;
    private AudioSource correct;
    private bool hit;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        AudioSource[] sources = GetComponents<AudioSource>();
        // Expects at least two AudioSources on the object, in order fail then correct.
        fail = sources[0];
        correct = sources[1];
    }

    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with ints excludes the max, so this gives odd numbers 3 to 97; no even ball
        // is ever spawned.
        number = Random.Range(2, 50) * 2 - 1;

        // Trial division over every divisor; prime starts true and is only cleared, so a recycled
        // instance would keep false.
        for (int i = 2; i < number; ++i)
        {
            if (number % i == 0) prime = false;
        }

        txt.text = number.ToString();
        if (prime) gameObject.tag = "prime";
        else gameObject.tag = "notPrime";
    }

    // Update is called once per frame
    void Update()
    {
        if (hit) gameObject.tag = "taken";
        transform.position += new Vector3(0, speed, 0);
        if(transform.position.y < yLimit)
            Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Retagged "taken" in the next Update, once the shot has read the tag on this contact, so
        // later shots no longer score it.
        if (gameObject.tag == "notPrime")
        {
            hit = true;
            sr.color = new Color(1, 0, 0, 1);
            fail.Play();
        }
        if (gameObject.tag == "prime")
        {
            hit = true;
            sr.color = new Color32(0, 128, 0, 255);
            correct.Play();
        }
    }
}
