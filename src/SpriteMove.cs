/*
 * Moves an object's local position through a list of steps, each a straight line covered in
 * actionVelocity seconds and then a wait. StartAction places the object and computes the first
 * offset; Update counts down startWaitTime, applies a share of the offset each frame, snaps to the
 * step's end, waits, then calls SetDeltaPosition for the next step from the current position.
 * After the last step it loops or stops, optionally destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MoveStatus { //動作中の状態
	public float waitTime; //待機時間
	public Vector2 targetPosition; //ステップ終了時の目標の位置
	public float actionVelocity = 1f; //何秒掛けてこのステップを終わらせるか
	public bool holdStartingPosition; //ステップ開始位置からの相対位置にするかどうか
}
 
public class SpriteMove : MonoBehaviour {
	[SerializeField] private float startWaitTime; //移動開始までの時間
	[SerializeField] private bool startOnAwake; //生成と同時に開始するかどうか
	[SerializeField] private bool destroyOnActionEnd;
	[SerializeField] private bool loop; //最後まで来たら最初に戻るかどうか
	private bool isActive;
	private Vector2 position;
	private Vector2 deltaPosition;
	private Vector2 stepTarget; //ステップ終了時の目標の位置
	private int actionStep;
	private float waitTime; //待機時間
	private float passedTime; //経過時間
	[SerializeField] private Vector2 startPosition = Vector2.zero; //最初の位置
	[SerializeField] private MoveStatus[] moveStatus = new MoveStatus[1];

	void Awake() {
		if (startOnAwake) {
			StartAction();
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (isActive) {
			if (startWaitTime > 0f) {
				startWaitTime -= Time.deltaTime;
			} else {
				MoveStatus thisStep = moveStatus[actionStep];
				float timeAdded = Time.deltaTime;
				// Frames longer than 0.2 seconds count as 0.2, so after a stall the step takes
				// longer in real time instead of jumping.
				if (timeAdded > 0.2f) {
					timeAdded = 0.2f;
				}
				passedTime += timeAdded;
				// actionVelocity is the step length in seconds. With deltaPosition (4,0),
				// actionVelocity 2 and a 0.1 second frame, the object moves (0.2,0).
				Vector2 deltaMovement = deltaPosition * (timeAdded / thisStep.actionVelocity);
				position += deltaMovement;

				// A positive waitTime means the movement has ended; position still accumulates
				// here but is not applied, and SetDeltaPosition reloads it from the transform.
				if (waitTime > 0f) {
					waitTime -= timeAdded;
					if (waitTime <= 0f) {
						waitTime = 0f;
						if (actionStep < moveStatus.Length - 1) {
							actionStep++;
							SetDeltaPosition();
						} else if (loop == true) {
							actionStep = 0;
							SetDeltaPosition();
						} else {
							//終了
							actionStep = 0;
							isActive = false;
							if (destroyOnActionEnd == true) {
								Destroy(gameObject, 0f);
							}
						}
					}
				} else if (passedTime > thisStep.actionVelocity) {
					waitTime = thisStep.waitTime;
					if (waitTime <= 0f) {
						// A zero wait becomes 0.01 so the wait branch still runs and advances the
						// step.
						waitTime = 0.01f;
					}
					// Snapping to stepTarget drops the last frame's overshoot.
					transform.localPosition = stepTarget;
				} else {
					transform.localPosition = position;
				}
			}
		}
	}

	//ステップの最初、任意のタイミングで移動量を再計算する
	void Initialize() {
		//最初のステップのときは現在地を開始地点にする
		if (moveStatus[actionStep].holdStartingPosition == true) {
			// Only the first step's flag is checked; when set the object stays put, otherwise it
			// jumps to startPosition.
			startPosition = transform.localPosition;
		}
		transform.localPosition = startPosition;
		SetDeltaPosition();
	}

	//移動量を再計算する関数
	private void SetDeltaPosition() {
		Vector2 targetPosition = moveStatus[actionStep].targetPosition;
		passedTime = 0f;
		position = this.transform.localPosition;
		if (moveStatus[actionStep].holdStartingPosition == true) {
			// A relative step from (1,2) with targetPosition (3,0) gives stepTarget (4,2) and
			// deltaPosition (3,-2).
			targetPosition += position;
		}
		stepTarget = targetPosition;
		deltaPosition = targetPosition - position;
	}

	public bool GetIsActive() {
		return isActive;
	}

	public void StartAction() {
		this.Initialize();
		isActive = true;
	}
}
