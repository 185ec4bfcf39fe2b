using UnityEngine;

public class pencil : MonoBehaviour
{
    public float speed;
    private float keyInput;
    public float xLimit;
    public float yPos;
    public float xPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        movePencil();
    }   

    private void movePencil()
    {
        keyInput = Input.GetAxis("Horizontal");
        // Adds yPos to y, but the next lines overwrite the whole position, so only the x step
        // takes effect.
        transform.position += new Vector3(keyInput * speed, yPos, 0);
        // xPos is also read by gameController to place new shots, so it must stay clamped to
        // ±xLimit.
        xPos = Mathf.Clamp(transform.position.x, -xLimit, xLimit);
        transform.position = new Vector3(xPos, yPos, 0);        
    }
}
