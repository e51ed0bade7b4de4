/*
 * Builds a list of walk-area objects for this object's behavior tree, and rebuilds it when a
 * matching area trigger is entered; from level 7 on, the object removes itself.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class Cub : MonoBehaviour
{    
    public string WalkAreaName;
    public SharedGameObjectList AreaList;

    void Start()
    {
        AreaList.Value.Clear();
        if (WalkAreaName != string.Empty)
        {
            // GetComponentsInChildren also returns the area's own transform, so the root object
            // joins its descendants in the list.
            Transform[] children = GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                AreaList.Value.Add(child.gameObject);
            }
            transform.GetComponent<BehaviorTree>().SetVariable("WalkArea", AreaList);
        }
    }

    void Update()
    {
        if (UserPrefs.CurrentLevel >= 7)
        {
            Destroy(this.gameObject);
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Area" && other.gameObject.name.Contains("Cub"))
        {
            WalkAreaName = other.gameObject.name;
            Start();
        }
    }
}
