/*
 * Runs one spawned target. Awake picks a random status entry, and StartAction, called by the
 * spawner right after instantiation, shows that entry's sprite. When a bow enters its trigger, the
 * target reports the hit to the game manager and bursts particles. Every target destroys itself
 * five seconds after its first frame, whether it was hit or not.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	
  [SerializeField]
  GameObject starParticleObject; 
  
  GameManager gameManagerScript;
  int targetId;
  float passedTime;
  
  [SerializeField]
  TargetStatus[] targetStatus = new TargetStatus[1];
  float lifeTime = 5.0f;

  void Awake() {
    // Picks 0..Length-1 evenly; the modulo folds the rare Random.value of 1.0 onto index 0.
    targetId = (int)(Random.value * targetStatus.Length) % targetStatus.Length;
  }
  
  // Use this for initialization
  void Start () {
    gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
  }
  
  // Update is called once per frame
  void Update () {
    passedTime += Time.deltaTime;
    if (lifeTime < passedTime){
      Destroy (gameObject);
    }
  }
  
  /// <summary>
  /// Relies on Awake having already set targetId, which Instantiate guarantees before the spawner
  /// calls this.
  /// </summary>
  public void StartAction(){
    SpriteRenderer starSprite = GetComponent<SpriteRenderer>();
    starSprite.sprite = targetStatus[targetId].sprite;
  }
  
  void OnTriggerEnter2D( Collider2D c ) {
    if ( c.tag=="Bow"){
      Bow bowScript = c.GetComponent<Bow>();
      // Scores by the bow's player index and the chosen sprite's name. The target is not destroyed
      // here, so it stays until its lifetime ends.
      gameManagerScript.getTarget( (int)bowScript.playerName,targetStatus[targetId].sprite.name);
      
      GetComponent<SpriteZoom>().NextStep();
      transform.rigidbody2D.velocity = Vector2.zero;
      
      // Forty burst particles from the chosen status and twenty star particles are spawned at the
      // hit point.
      for (int i = 0; i < 40; i++) {
        Instantiate(targetStatus[targetId].particleObject, transform.position, Quaternion.identity);
      }
      
      for (int i = 0; i < 20; i++) {
        Instantiate(starParticleObject, transform.position, Quaternion.identity);
      }
      
      SingletonMonoBehaviour<SeManager>.Instance.PlayHitSound();
    }
  }
}
