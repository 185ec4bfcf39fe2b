using UnityEngine;

public class shot : MonoBehaviour
{
    public float speed;
    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a fixed 0.1 per frame, so shot speed depends on frame rate; the speed field is not
        // used here.
        transform.position += new Vector3(0, 0.1f, 0);
        if (transform.position.y > 5f)
            Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Ball tags are changed to "taken" after the contact, so later shots don't score the ball;
        // hits on taken balls leave the shot alive.
        if (collision.gameObject.tag == "prime")
        {
            Destroy(gameObject);
            // Requires an object named exactly "GameController" in the scene.
            GameObject.Find("GameController").GetComponent<gameController>().getPoints();
        }
        if (collision.gameObject.tag == "notPrime")
        {
            Destroy(gameObject);
            GameObject.Find("GameController").GetComponent<gameController>().losePoints();
        }
    }
}
