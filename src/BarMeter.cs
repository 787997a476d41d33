using UnityEngine;

public class BarMeter : MonoBehaviour {
  // The bar's horizontal scale shows the value.
  public void SetValue(float value) {
    Vector3 scale = transform.localScale;
    scale.x = value;
    transform.localScale = scale;
  }
}
