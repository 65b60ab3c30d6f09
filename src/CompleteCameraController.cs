/*
 * Keeps the camera at its starting offset from the player, plus ten units up, after each frame's
 * movement.
 */
using UnityEngine;

public class CompleteCameraController : MonoBehaviour {

    public GameObject player; 
    
    private Vector3 offset;
    
    void Start () {
        offset = transform.position - player.transform.position;
    }
    
    void LateUpdate () {
        transform.position = player.transform.position + offset + new Vector3(0f,10f,0f); 
    }
}
