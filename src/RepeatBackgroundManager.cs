using UnityEngine;

public class RepeatBackgroundManager : MonoBehaviour {

    public GameObject building, water;
    public float buildingWidth, waterWidth;

    public void CreateNewBuilding(int x){
        CreateNew(building, x + buildingWidth);
    }

    public void CreateNewWater(int x){
        CreateNew(water, x + waterWidth);
    }

    // The copy stands one width to the right of x, at the template's height.
    void CreateNew(GameObject template, float x){
        GameObject copy = Instantiate(template) as GameObject;
        copy.transform.position = new Vector3(x, template.transform.position.y, template.transform.position.z);
    }
}
