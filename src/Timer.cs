/*
 * Counts up to timeLimit seconds while isActive, feeding the bar meter the remaining fraction each
 * frame, and switches itself off once time runs out.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
  float passedTime;
  [SerializeField]
  float timeLimit = 60f;
  BarMeter barMeterScript;
  
  public bool isActive = true;
	// Use this for initialization
	void Start () {
    GameObject barMeterRoot = GameObject.Find("Bar Meter").gameObject;
    barMeterScript = barMeterRoot.GetComponent<BarMeter>();
	}
	
	// Update is called once per frame
	void Update () {
    if (isActive){
      passedTime += Time.deltaTime;
      if (timeLimit < passedTime){
        isActive = false;
      }
      // At 15 of 60 seconds this sets 0.75. The final frame can pass a slightly negative value.
      barMeterScript.SetValue(1-(passedTime/timeLimit));
    }
	}
}
