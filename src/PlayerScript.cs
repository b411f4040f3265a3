/*
 * Moves the object with WASD relative to its own facing by setting the position directly. Space
 * applies one upward impulse, and the next jump is allowed only after the object touches something
 * tagged Ground.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    [SerializeField]
    private float speed = 4.75f;
    [SerializeField]
    private float jumpPower=5f;
    
    Rigidbody rb;
    bool jumpNow;
    void Start()
    {
        rb=GetComponent<Rigidbody>();
    }

    void Update()
    {
        Move();
        Jump();
    }

    void Move(){
        Vector3 v=Vector3.zero;
        
        if(Input.GetKey(KeyCode.W)){
            v+=transform.forward;
        }
        if(Input.GetKey(KeyCode.S)){
            v-=transform.forward;
        }
        if(Input.GetKey(KeyCode.D)){
            v+=transform.right;
        }
        if(Input.GetKey(KeyCode.A)){
            v-=transform.right;
        }
        // Normalising gives diagonal moves the same speed as straight ones, and opposite keys
        // cancel out to zero.
        transform.position+=v.normalized*speed*Time.deltaTime;
    }

    void Jump(){
        if(jumpNow){
            return;
        }
        if(Input.GetKeyDown(KeyCode.Space)){
            rb.AddForce(Vector3.up*jumpPower,ForceMode.Impulse);
            jumpNow=true;
        }
    }

    void OnCollisionEnter(Collision other){
        if(other.gameObject.CompareTag("Ground")){
            // Any new contact with a Ground-tagged object allows another jump, whatever side the
            // contact is on.
            jumpNow=false;
        }
    }
}
