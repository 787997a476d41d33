/*
 * Changes an object's local scale through a list of steps: StartAction sets startScale and the
 * first difference to cover, Update counts down startWaitTime, adds a share of that difference
 * each frame, sets the exact target scale once the step's time has passed, then waits and calls
 * NextStep. Each difference is taken from the current scale.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ZoomStatus { //動作中の状態
	public float waitTime; //待機時間
	public Vector2 targetScale = Vector2.one; //ステップ終了時の目標の大きさ
	public float actionVelocity = 1f; //何秒掛けてこのステップを終わらせるか
}
 
public class SpriteZoom : MonoBehaviour {
	[SerializeField] private float startWaitTime; //表示開始までの時間
	[SerializeField] private bool startOnAwake; //生成と同時に開始するかどうか
	[SerializeField] private bool destroyOnActionEnd; //1周したら自身を破壊するかどうか
	[SerializeField] private bool loop; //最後まで来たら最初に戻るかどうか
	private bool isActive;
	private Vector2 deltaScale;
	private int actionStep;
	private float waitTime;
	private float passedTime; //経過時間
	[SerializeField] private Vector2 startScale = Vector3.zero; //最初の大きさ
	[SerializeField] private ZoomStatus[] zoomStatus = new ZoomStatus[1];

	void Awake() {
		if (startOnAwake == true) {
			StartAction();
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (isActive == true) {
			if (startWaitTime > 0f) {
				startWaitTime -= Time.deltaTime;
			} else {
				ZoomStatus thisStep = zoomStatus[actionStep];
				Vector3 nowScale = transform.localScale;
				float timeAdded = Time.deltaTime;
				if (timeAdded > 0.2f) {
					timeAdded = 0.2f;
				}
				passedTime += timeAdded;
				// With deltaScale (1,1), actionVelocity 0.5 and a 0.1 second frame, the scale
				// grows by (0.2,0.2).
				Vector3 deltaZoom = deltaScale * (timeAdded / thisStep.actionVelocity);
				nowScale += deltaZoom;

				if (waitTime > 0f) {
					//待ち時間
					waitTime -= timeAdded;
					// waitTime can go below zero here; NextStep resets it to zero.
					if (waitTime <= 0f) {
						this.NextStep();
					}
				} else if (passedTime > thisStep.actionVelocity) {
					waitTime = thisStep.waitTime;
					if (waitTime <= 0f) {
						waitTime = 0.01f;
					}
					transform.localScale = thisStep.targetScale; //目標に丁度到着させる
				} else {
					this.transform.localScale = nowScale;
				}
			}
		}
	}

	//最初
	void Initialize() {
		this.transform.localScale = startScale;
		this.SetDeltaScale();
	}

	//拡大量を再計算する関数
	private void SetDeltaScale() {
		passedTime = 0f;
		Vector2 localScale = transform.localScale;
		// Only x and y enter the difference, since localScale is read as a Vector2.
		deltaScale = zoomStatus[actionStep].targetScale - localScale;
	}

	public bool GetIsActive() {
		return isActive;
	}

	public void StartAction() {
		this.Initialize();
		isActive = true;
	}

	/// <summary>
	/// Being public, it can also be called outside Update; it resets passedTime through
	/// SetDeltaScale and measures from the scale as it stands.
	/// </summary>
	public void NextStep() {
		waitTime = 0f;
		if (actionStep < zoomStatus.Length - 1) {
			actionStep++;
			this.SetDeltaScale();
		} else {
			if (loop == true) {
				actionStep = 0;
				SetDeltaScale();
			} else {
				// Resetting actionStep lets a later StartAction begin from the first step.
				actionStep = 0;
				isActive = false;
				if (destroyOnActionEnd == true) {
					Destroy(this.gameObject, 0f);
				}
			}
		}
	}
}
