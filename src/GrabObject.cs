/*
 * Attaches a carried body to the object tagged Player and lets it go again. JoinObject moves the
 * body to the player's DragPoint and turns off this object's animator along with the body's
 * animation, behaviour tree and capsule collider. It then hangs the body from the player's
 * Rigidbody through two character joints and sets the player's sneak flag. UnJoinObject breaks
 * both joints, drops the body below this object, turns the animator back on and clears the sneak
 * flag.
 */
using UnityEngine;

public class GrabObject : MonoBehaviour
{
    public CharacterJoint GrabJoin;
    public CharacterJoint PelvisisJoint;

    public GameObject PlayerObject;
    public GameObject PelvisisObject;
    public Animator ObjectAnimator;

    Vector3 GrabPosition;



    public bool isDragAble = false;

    public void JoinObject()
    {
        // While the body is parented to the player, setting its localPosition to DragPoint's local
        // offset puts it at that point when DragPoint sits directly under the player. Unparenting
        // afterwards keeps that world position.
        PlayerObject.transform.parent = GameObject.FindWithTag("Player").transform;
        PlayerObject.transform.localPosition = GameObject.FindWithTag("Player").transform.FindChild("DragPoint").transform.localPosition;
        PlayerObject.transform.parent = null;


        ObjectAnimator.enabled = false;
        if (PlayerObject.GetComponent<Charactor>())
        {
            PlayerObject.GetComponent<Charactor>().enabled = false;
        }
        PlayerObject.GetComponent<Animator>().enabled = false;
        PlayerObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
        // A non-kinematic body with no gravity moves only as the joints pull it.
        PlayerObject.GetComponent<Rigidbody>().isKinematic = false;
        PlayerObject.GetComponent<Rigidbody>().useGravity = false;
        PlayerObject.GetComponent<CapsuleCollider>().enabled = false;

        PelvisisObject.SetActive(true);
        GrabJoin.gameObject.SetActive(true);

        GrabJoin.connectedBody = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
        PelvisisJoint.connectedBody = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();

        GameObject.FindWithTag("Player").GetComponent<PlayerCollisionSystem>().isSneak = true;
    }

    public void UnJoinObject()
    {

        // The body was unparented in JoinObject, so its localPosition is a world position, placed
        // 0.4 units below this object.
        PlayerObject.transform.localPosition = new Vector3(transform.localPosition.x
            , transform.localPosition.y - 0.4f
            , transform.localPosition.z);

        // Only objects whose name contains Cub get the body's Charactor, behaviour tree, Rigidbody
        // and collider settings back. The body's Animator, turned off in JoinObject, is not turned
        // on here in any case.
        if (gameObject.name.Contains("Cub"))
        {
            if (PlayerObject.GetComponent<Charactor>())
            {
                PlayerObject.GetComponent<Charactor>().enabled = true;
            }
            PlayerObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
            PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
            PlayerObject.GetComponent<Rigidbody>().useGravity = true;
            PlayerObject.GetComponent<CapsuleCollider>().enabled = true;

            PelvisisObject.SetActive(false);
        }

        GrabJoin.connectedBody = null;
        PelvisisJoint.connectedBody = null;

        PelvisisObject.SetActive(false);

        ObjectAnimator.enabled = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerCollisionSystem>().isSneak = false;

    }
}
