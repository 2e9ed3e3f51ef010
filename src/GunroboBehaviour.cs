using UnityEngine;

public class GunroboBehaviour : MonoBehaviour {
    protected Animator animator;
    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
        // Negative turns the opposite way, 1.2 degrees per frame, so 72 per second at 60 fps.
        transform.Rotate(0.0f, -1.2f, 0.0f);
    }
}
