/*
 * Draws a scrollable minimap of objective markers and the player. Each OnEnable destroys the blips
 * from the previous showing, clears the target lists, lets CreateObj refill them from live scene
 * objects relevant to the current game mode and career level, and lets Place instantiate one blip
 * per target under MapParentReferance. Update then moves and rotates the player blip every frame
 * and, on the first frame after each enable, scrolls the map so the player blip is in view. Place
 * and Update turn world x and z offsets from TerrainObject into map coordinates with the same
 * scale.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelMap : MonoBehaviour {
    
    /// <summary>
    /// TerrainObject's position is the world origin of the map. Every blip position is an offset
    /// from it on the x and z axes.
    /// </summary>
    public Transform TerrainObject,Player;
    public List<Transform> Milk;
    public List<Transform> Meat;
    public List<Transform> Food;
	public List<Transform> Bags;
    public List<Transform> Bones;
    /// <summary>
    /// The target lists are rebuilt on every enable, so anything assigned to them in the Inspector
    /// is dropped.
    /// </summary>
    public List<Transform> Bulldog, DalimationDog, Cat, Gangster, PetDog, GermanShaperd;
    /// <summary>
    /// The blip fields are templates that Place copies. Map's rect size sets the scale from world
    /// offsets to map units.
    /// </summary>
    public RectTransform Map, PlayerBlip, MilkBlip, MeatBlip, FoodBlip,BagBlip, BonesBlip, BulldogBlip, CatBlip, DalimaitonDogBlip, GangsterBlip, PetdogBlip, GermanShaperdBlip;
    /// <summary>
    /// Every blip made by Place is added here so that the next OnEnable can destroy it.
    /// </summary>
    public List<GameObject> tempObj;
    public GameObject MapParentReferance;

    /// <summary>
    /// Scratch values shared by Place and Update. Each use overwrites them, so they carry nothing
    /// between calls.
    /// </summary>
    private float xPosition, yPosition;
    /// <summary>
    /// Cleared in OnEnable so that Update re-centres the scroll view once per showing.
    /// </summary>
    bool setPlayer;
    GameObject temp;

    void Start()
    {
        // Update needs Player from the first frame, so the player object must already exist and
        // carry the Player tag when Start runs.
        Player = GameObject.FindWithTag("Player").transform;
    }

    /// <summary>
    /// Fills the target lists from live scene objects. In challenge mode every uneaten food,
    /// unfound pickup and living foe of a known kind is listed. In career mode only those matching
    /// the level's LevelType are listed, so the map shows just the current objective. In any other
    /// mode nothing is added.
    /// </summary>
    void CreateObj()
    {
        // The Milk, Meat and Food flags are checked separately, so an uneaten object with two
        // flags set is listed twice and gets two blips.
        EatObject[] eatObjs = FindObjectsOfType<EatObject>();

        foreach (EatObject eatObjRef in eatObjs)
        {
            if (eatObjRef.Milk && !eatObjRef.isEat)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    Milk.Add(eatObjRef.transform);
                }  
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    // The career branches look up the object tagged LevelManager for every
                    // candidate, so career scenes must contain it with a LevelSystemManager
                    // attached.
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMilk)
                    {
                        Milk.Add(eatObjRef.transform);
                    }
                }
            }    
            if (eatObjRef.Meat && !eatObjRef.isEat)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    Meat.Add(eatObjRef.transform);
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatMeat)
                    {
                        Meat.Add(eatObjRef.transform);
                    }
                }

            }
            if (eatObjRef.Food && !eatObjRef.isEat)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    Food.Add(eatObjRef.transform);
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.EatFood)
                    {
                        Food.Add(eatObjRef.transform);
                    }
                }

            }
        }

        // Pickups that are already found, marked by isFind, are skipped, just as eaten objects are
        // skipped above.
        FindObject[] findObjs = FindObjectsOfType<FindObject>();

        foreach (FindObject findObjsRef in findObjs)
        {
            // Unfound bag pickups go into the Gangster list, so they are drawn with GangsterBlip.
            if (findObjsRef.Bag && !findObjsRef.isFind)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    Gangster.Add(findObjsRef.transform);
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FindBag)
                    {
                        Gangster.Add(findObjsRef.transform);
                    }
                }
            }
            if (findObjsRef.Bone && !findObjsRef.isFind)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    Bones.Add(findObjsRef.transform);
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FindBone)
                    {
                        Bones.Add(findObjsRef.transform);
                    }
                }
            }
        }

        // Living Charactor objects are sorted by substrings of their GameObject name. A name
        // matching none of the four is not shown, and a name containing more than one is added to
        // each matching list.
        Charactor[] foes = FindObjectsOfType<Charactor>();
        foreach (Charactor foeRef in foes)
        {
            // Foes with IsDeath set are left off the map in both modes.
            if (foeRef.IsDeath == false)
            {
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
                {
                    if (foeRef.gameObject.name.Contains("BullDog"))
                    {
                        Bulldog.Add(foeRef.transform);
                    }
                    if (foeRef.gameObject.name.Contains("Cat"))
                    {
                        Cat.Add(foeRef.transform);
                    }
                    if (foeRef.gameObject.name.Contains("Dalmatian"))
                    {
                        DalimationDog.Add(foeRef.transform);
                    }
                    if (foeRef.gameObject.name.Contains("GermanShephard"))
                    {
                        GermanShaperd.Add(foeRef.transform);
                    }
                }
                if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
                {
                    // In career mode each foe kind is listed only when the level type names that
                    // kind; for example, a Cat on a FightBullDog level is left out.
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightBullDog)
                    {
                        if (foeRef.gameObject.name.Contains("BullDog"))
                        {
                            Bulldog.Add(foeRef.transform);
                        }
                    }
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightCat)
                    {
                        if (foeRef.gameObject.name.Contains("Cat"))
                        {
                            Cat.Add(foeRef.transform);
                        }
                    }
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightDalimationDog)
                    {
                        if (foeRef.gameObject.name.Contains("Dalmatian"))
                        {
                            DalimationDog.Add(foeRef.transform);
                        }
                    }
                    if (GameObject.FindWithTag("LevelManager").GetComponent<LevelSystemManager>().CurrentLevelType == LevelSystemManager.LevelType.FightGermansphared)
                    {
                        if (foeRef.gameObject.name.Contains("GermanShephard"))
                        {
                            GermanShaperd.Add(foeRef.transform);
                        }
                    }
                }
            }

        }
    }

	
	/// <summary>
	/// Runs each time the map object is enabled, so found, eaten and dead targets drop off between
	/// showings. The order matters: old blips are destroyed and the lists cleared, then CreateObj
	/// refills the lists before Place reads them.
	/// </summary>
	void OnEnable()
	{
	    if(tempObj.Count > 0)
	    {
    	    foreach (GameObject obj in tempObj)
    	    {
                // Blips from the previous showing are removed here. Unity's Destroy takes effect
                // at the end of the frame.
                Destroy(obj);
            }
	    }
	    // Without clearing, targets collected on the previous showing would be listed and drawn a
	    // second time.
	    Bones.Clear();
	    Bags.Clear();
	    Gangster.Clear();
	    Meat.Clear();
	    Milk.Clear();
	    Food.Clear();
	    Cat.Clear();
	    Bulldog.Clear();
	    DalimationDog.Clear();
	    GermanShaperd.Clear();
        setPlayer = false;
        
        CreateObj();
        Place();
	}
	
	  
    /// <summary>
    /// Instantiates one blip per listed target. The offset from TerrainObject is divided by 700 on
    /// x and by 500 on z, then multiplied by Map's width and height. For example, on a 1400 by 1000
    /// map, a target 350 units along x and 250 along z from TerrainObject lands at (700, 500).
    /// </summary>
    void Place()
    {
        foreach (Transform milk in Milk)
        {
            // World z becomes map y, because the map is a top-down view of the ground plane.
            xPosition = milk.position.x - TerrainObject.position.x ;
            yPosition = milk.position.z - TerrainObject.position.z;
            // Each target gets a fresh copy of the MilkBlip template; the template itself is not
            // moved.
            temp = (GameObject)Instantiate(MilkBlip.gameObject);
            // Setting parent keeps the world pose, but the local position and rotation set next
            // overwrite it relative to MapParentReferance.
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            // Blips stay upright whatever the template's rotation.
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            // Blips are drawn at 0.6 scale in challenge mode and 0.8 in career mode. In other
            // modes localScale is left as reparenting set it.
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		  foreach (Transform meat in Meat)
        {
            xPosition = meat.position.x - TerrainObject.position.x ;
            yPosition = meat.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(MeatBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
        foreach (Transform food in Food)
        {
            xPosition = food.position.x - TerrainObject.position.x ;
            yPosition = food.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(FoodBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		 // The Gangster list holds the bag pickups collected in CreateObj.
		 foreach (Transform gangster in Gangster)
        {
            xPosition = gangster.position.x - TerrainObject.position.x ;
            yPosition = gangster.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(GangsterBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		  // Bone blips follow the same mapping and the same mode-dependent scale as the blocks
		  // above.
		  foreach (Transform bone in Bones)
        {
            xPosition = bone.position.x - TerrainObject.position.x ;
            yPosition = bone.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(BonesBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		
		 foreach (Transform cat in Cat)
        {
            xPosition = cat.position.x - TerrainObject.position.x ;
            yPosition = cat.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(CatBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		
		 foreach (Transform dalimationdog in DalimationDog)
        {
            xPosition = dalimationdog.position.x - TerrainObject.position.x ;
            yPosition = dalimationdog.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(DalimaitonDogBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		foreach (Transform bulldog in Bulldog)
        {
            xPosition = bulldog.position.x - TerrainObject.position.x ;
            yPosition = bulldog.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(BulldogBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		 foreach (Transform germanshaperd in GermanShaperd)
        {
            xPosition = germanshaperd.position.x - TerrainObject.position.x ;
            yPosition = germanshaperd.position.z - TerrainObject.position.z;
            temp = (GameObject)Instantiate(GermanShaperdBlip.gameObject);
            temp.transform.parent = MapParentReferance.transform;
            temp.transform.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
            temp.transform.localEulerAngles = new Vector3(0, 0, 0f);
            tempObj.Add(temp);
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.Challenge)
            {
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (SingletonForScripts<GameManager>.Instance.CurrentModeSelected == GameManager.GameMode.CareerMode)
            {
                temp.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
		
		
    }


    void Update()
    {
        // Uses the same scale as Place, so the player blip lines up with the target blips.
        xPosition = Player.position.x - TerrainObject.position.x;
        yPosition = Player.position.z - TerrainObject.position.z;
        PlayerBlip.localPosition = new Vector3(xPosition / 700 * Map.rect.width, yPosition / 500 * Map.rect.height, 0f);
        
        // The child is turned by the negative of the player's yaw, because a UI z rotation turns
        // counterclockwise while world yaw turns clockwise seen from above. A player at yaw 90,
        // facing world +x, gives -90, which turns an upward-pointing child to face right on the
        // map.
        PlayerBlip.transform.GetChild(0).GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -Player.eulerAngles.y);
        // The blip itself stays unrotated, so only the child shows the heading.
        PlayerBlip.localEulerAngles = new Vector3(0, 0, 0f);
		
		// Moving the blip to the last sibling every frame keeps it drawn above target blips
		// instantiated later.
		PlayerBlip.SetSiblingIndex(MapParentReferance.transform.childCount-1);
		
        // This runs once per showing. The player is looked up again, and the ScrollRect on Map's
        // parent is scrolled by dividing the blip's anchored position by the map size; for
        // example, (700, 500) on a 1400 by 1000 map gives 0.5 on both axes.
        if (!setPlayer)
        {
            Player = GameObject.FindWithTag("Player").transform;

            Map.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = PlayerBlip.anchoredPosition.y / Map.rect.height;
            Map.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = PlayerBlip.anchoredPosition.x / Map.rect.width;

            setPlayer = true;
        }
    }

	
	
}
