/*
 * Moves the object toward the ground point under the mouse while the left button is held, and
 * fires a bullet prefab from gunShotPosition on Space. Update sets targetPoint and isMove from a
 * raycast, then lookUpdate turns and steps the object toward the target until it is within 0.1
 * units.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public Vector3 targetPoint;
    public float speed;
    public bool isMove;
    public Transform gunShotPosition; 
    public Transform gunPosition;
    void Start () {
        isMove = false;
    }
	void Update ()
    {

        if (Input.GetMouseButton(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
            {
                print(hit.point);
                // Y is set to 0 so the object turns and moves only across the ground plane.
                targetPoint = new Vector3(hit.point.x, 0, hit.point.z);
                isMove = true;
            }

        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            GameObject bullet = Instantiate(Resources.Load("bullet")) as GameObject;
            print("gunshot");
            bullet.transform.position = gunShotPosition.position;
            bullet.transform.rotation = gunShotPosition.rotation;
            // The force follows the player's forward, not gunShotPosition's, and needs a Rigidbody
            // on the loaded prefab.
            bullet.GetComponent<Rigidbody>().AddForce(transform.forward * 3000);
        }
        lookUpdate();
    }
    void lookUpdate()
    {
        if(Vector3.Distance(targetPoint, transform.position) <= 0.1f)
        {
            isMove = false;
        }

        if (!isMove) return;
        Vector3 direction = targetPoint - transform.position;
        transform.rotation = Quaternion.LookRotation(direction);
        // Local Translate moves along the facing just set, at speed units per second.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
    }
}
