/*
 * Forwards on-screen button presses to the Controller on whichever object is currently tagged
 * "Player", looking that object up again before every press so a newly spawned player is picked
 * up. A locked special-attack button instead starts a coroutine that polls once a second until no
 * "PopUp"-tagged object remains, then spawns a buy popup flagged for the attack named in the ID.
 */
using UnityEngine;
using System.Collections;

public class ControllerUi : MonoBehaviour {

    public GameObject ActivePlayerGameObject;
    // Use this for initialization
    void Start() {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }

    public void setActivePlayer() {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }

    public void onButtonPress(string source) {
        setActivePlayer();
        if (ActivePlayerGameObject != null) {
            ActivePlayerGameObject.GetComponent<Controller>().UIButtonPress(source);
        } else
            setActivePlayer();
    }
    public void AttackButton() {
        setActivePlayer();
        if (ActivePlayerGameObject != null) {
            ActivePlayerGameObject.GetComponent<Controller>().AttackButtonPress();
        } else
            setActivePlayer();
    }
    
    /// <summary>
    /// Blocks a second popup coroutine while one is still waiting, and is cleared only after the
    /// popup has been created, so repeated taps give one popup.
    /// </summary>
    private bool isClicked = false;
    //Call on Locked Special Attack Button Pressed
    public void OnLockButtonPress(string ID) {
        if (!isClicked) {
            isClicked = true;
            StartCoroutine(ShowBuypopup(ID));
        }
    }
    IEnumerator ShowBuypopup(string ID) {
        while (GameObject.FindWithTag("PopUp")) {
            Debug.Log("there is popup");
            yield return new WaitForSeconds(1);
        }
        GameObject G = (GameObject)Instantiate(Resources.Load("UI/Buy"));
        if (ID.Contains("Power")) {
            G.GetComponent<PopUp>().BuyPowerAttack = true; ;
        }
        if (ID.Contains("Electric")) {
            G.GetComponent<PopUp>().BuyElectricAttack = true;
        }
        isClicked = false;
    }

}
