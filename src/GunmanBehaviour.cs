using UnityEngine;

public class GunmanBehaviour : MonoBehaviour {
    protected Animator animator;
    // Use this for initialization
    void Start() {
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update() {
        // Turns 1 degree per frame about local Y, so 60 degrees per second at 60 fps.
        transform.Rotate(0.0f, 1.0f, 0.0f);
    }
}
