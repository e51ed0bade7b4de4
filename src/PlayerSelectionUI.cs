/*
 * Rotates three character cards through three fixed slots as a carousel. Start records the slots'
 * anchored positions. MoveLeft and MoveRight map each card on a slot to its next slot and start a
 * MoveTransition coroutine for it. The card bound for the centre slot, Pos2, gets full opacity and
 * scale, becomes interactable and is drawn on top, while the side cards are dimmed to 0.6, scaled
 * to 0.8 and made not interactable. canSwipe blocks further moves while the cards travel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlayerSelectionUI : MonoBehaviour {
    public RectTransform Position1;
    public RectTransform Position2;
    public RectTransform Position3;

	/// <summary>
	/// False from the start of a move until the cards settle on their slots again.
	/// </summary>
	private bool canSwipe;

    /// <summary>
    /// Cards are matched to slots by exact position equality, so a card sitting between slots is
    /// left out of a move.
    /// </summary>
    public Cards[] AllCards;

    private Vector2 Pos1;
    private Vector2 Pos2;
    private Vector2 Pos3;



    private Vector3 fp;   //First touch position
    private Vector3 lp;   //Last touch position
    private float dragDistance;  //minimum distance for a swipe to be registered
    
    List<Vector3> touchPositions = new List<Vector3>();

    [Serializable]
    public class Cards
    {
        public Image CardImage;
        public RectTransform CurrentPosition;
    }
    // Use this for initialization
    void Start()
    {
        Pos1 = Position1.anchoredPosition;
        Pos2 = Position2.anchoredPosition;
        Pos3 = Position3.anchoredPosition;
        // Integer arithmetic runs before the float conversion: a height of 1080 gives 216, and
        // 1079 gives 215.
        dragDistance = Screen.height*20 / 100; //dragDistance is 20% height of the screen
		canSwipe=true;

    }

    public void MoveLeft()
    {
        if(GameObject.FindWithTag("PopUp"))
        {
            return;
        }
		if(!canSwipe)
		{
			return;
		}
		canSwipe=false;
        // Moving left maps slot 1 to 2, 2 to 3 and 3 to 1. The else-if chain moves each card at
        // most once per call.
        foreach (Cards items in AllCards)
        {
            if (items.CurrentPosition.anchoredPosition == Pos1)
            {
                StartCoroutine(MoveTransition(items.CurrentPosition, Pos2));
                items.CardImage.GetComponent<CanvasGroup>().alpha =1.0f;
                items.CurrentPosition.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                items.CardImage.GetComponent<CanvasGroup>().interactable = true;
				// Sibling index 2 draws the centre card above the others when its parent holds
				// three children.
				items.CardImage.transform.SetSiblingIndex(2);
                
            }
          else if (items.CurrentPosition.anchoredPosition == Pos2)
            {
				StartCoroutine(MoveTransition(items.CurrentPosition, Pos3));
                items.CardImage.GetComponent<CanvasGroup>().alpha = 0.6f;
                items.CurrentPosition.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                items.CardImage.GetComponent<CanvasGroup>().interactable = false;
            }
			else if(items.CurrentPosition.anchoredPosition==Pos3)
			{
				StartCoroutine(MoveTransition(items.CurrentPosition, Pos1));
				items.CardImage.GetComponent<CanvasGroup>().alpha = 0.6f;
				items.CurrentPosition.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				items.CardImage.GetComponent<CanvasGroup>().interactable = false;
			}
        }
    }

    public void MoveRight()
    {
        if (GameObject.FindWithTag("PopUp"))
        {
            return;
        }
		if(!canSwipe)
		{
			return;
		}
        canSwipe = false;



        foreach (Cards items in AllCards)
        {

			// Moving right maps slot 1 to 3, 3 to 2 and 2 to 1.
			if(items.CurrentPosition.anchoredPosition==Pos1)
			{
				StartCoroutine(MoveTransition(items.CurrentPosition,Pos3));
				items.CardImage.GetComponent<CanvasGroup>().alpha=0.6f;
				items.CurrentPosition.localScale= new Vector3(0.8f,0.8f,0.8f);
				items.CardImage.GetComponent<CanvasGroup>().interactable=false;
			}
			else if(items.CurrentPosition.anchoredPosition==Pos3)
			{
				StartCoroutine(MoveTransition(items.CurrentPosition,Pos2));
				items.CardImage.GetComponent<CanvasGroup>().alpha=1.0f;
				items.CurrentPosition.localScale= new Vector3(1.0f,1.0f,1.0f);
				items.CardImage.GetComponent<CanvasGroup>().interactable=true;
				items.CardImage.transform.SetSiblingIndex(2);
			}
			else if(items.CurrentPosition.anchoredPosition==Pos2)
            {
				StartCoroutine(MoveTransition(items.CurrentPosition,Pos1));
				items.CardImage.GetComponent<CanvasGroup>().alpha=0.6f;
				items.CurrentPosition.localScale= new Vector3(0.8f,0.8f,0.8f);
				items.CardImage.GetComponent<CanvasGroup>().interactable=false;
				
            }
				
		}


    }
    /// <summary>
    /// Each step lerps 15×deltaTime of the remaining distance and snaps to the end within 5 units,
    /// which ends the loop; once every card stands in a slot, the last to snap turns canSwipe back on.
    /// </summary>
    IEnumerator MoveTransition(RectTransform startPosition, Vector2 EndPosition)
    {

        // The move methods clear canSwipe before starting this coroutine, and if canSwipe is
        // already true the transition does nothing.
        if (!canSwipe)
        {


            while (startPosition.anchoredPosition != EndPosition)
            {
				// At 60 fps the factor is about 0.25, so each step covers a quarter of the
				// remaining gap: 400 units become 300, then 225.
				startPosition.anchoredPosition = Vector2.Lerp(startPosition.anchoredPosition, EndPosition, Time.deltaTime * 15.0f);
                yield return new WaitForSeconds(0.01f);
                if (Vector2.Distance(startPosition.anchoredPosition, EndPosition) < 5.0f)
                {
                    startPosition.anchoredPosition = EndPosition;
					// canSwipe is updated only when a card snaps, so it stays false while any card
					// is off its slot.
					canSwipe=Array.TrueForAll(AllCards, c => c.CurrentPosition.anchoredPosition == Pos1 || c.CurrentPosition.anchoredPosition == Pos2 || c.CurrentPosition.anchoredPosition == Pos3);
                }
            }
        }
    }
}
