/*
 * Spawns targets as children of this object at random points in a 20 by 10 area centred on the
 * origin. A spawn is skipped when its point lies within 2 units of any Target-tagged object. The
 * interval shrinks by 0.005 after each attempt, down to 0.5 seconds, and no spawn happens while
 * five children already exist.
 */
using UnityEngine;

public class TargetCreater : MonoBehaviour {
  [SerializeField]
  GameObject targetObject;
  float passedTime;
  [SerializeField]
  float waitTime = 1f;
  float margin = 2f;
  
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    float deltaTime = Time.deltaTime;
    // Caps a long frame at 0.2 seconds so a stall cannot bank extra time.
    if (deltaTime > 0.2f){
      deltaTime = 0.2f;
    }
    
    passedTime += deltaTime;
    if(passedTime > waitTime){
      if (transform.childCount < 5){
        passedTime = 0;
        // Starting from 1 second, about 100 attempts bring the interval down to its 0.5 floor.
        waitTime -= 0.005f;
        if (waitTime < 0.5f){
          waitTime = 0.5f;
        }
        
        Vector3 position = Vector3.zero;
        position.x = 20 * Random.value - 10;
        position.y = 10 * Random.value - 5;

        if (CheckCollision(position)){
          GameObject targetChild = (GameObject)Instantiate(targetObject, position, transform.rotation);

          //子要素としてターゲットを登録
          targetChild.transform.parent = transform;

          // TargetにStartActionを呼ぶ
          targetChild.GetComponent<Target>().StartAction();
        }
      }
      else {
        // While full, holds the timer at the threshold, so a spawn is tried on the first frame a
        // slot frees.
        passedTime = waitTime;
      }
    }
	}
  
  
  bool CheckCollision(Vector2 position ){
    GameObject[] targets = GameObject.FindGameObjectsWithTag("Target");
    foreach ( GameObject starInfo in targets){
      if ( (((Vector2)(starInfo.transform.localPosition)) - position).magnitude < margin){
        return false;
      }
    }
    return true;
    
  }
  
}
