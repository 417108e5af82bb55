/*
 * Turns drag events on a UI joystick into player movement. While a drag is active, Update calls
 * PlayerMovement.Move every frame and fades the circle in; otherwise it calls Idle and fades the
 * circle out. OnDrag aims the stick at the pointer and copies the result onto movementDirection as
 * a yaw.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
	public GameObject player;
	private PlayerMovement playerMovement;
	public GameObject stick;
	public UnityEngine.UI.Image circle;
	public UnityEngine.UI.Image arrows;
	public bool dragging;

	void Awake () {
		playerMovement = player.GetComponent<PlayerMovement>();
	}
	void Update () {
		if(dragging == true){
			playerMovement.Move();
			circle.color = Color.Lerp(circle.color,Color.white,10f*Time.deltaTime);
			arrows.color = Color.Lerp(circle.color,Color.white,10f*Time.deltaTime);
		}
		else{
			playerMovement.Idle();
			circle.color = Color.Lerp(circle.color,Color.clear,10f*Time.deltaTime);
			arrows.color = Color.Lerp(circle.color,Color.clear,10f*Time.deltaTime);
		}
	}
	public void OnBeginDrag (PointerEventData eventData) {
		dragging = true;
		// The circle jumps to where the touch began, so the joystick is centred on the first
		// touch.
		circle.rectTransform.position = new Vector3(eventData.position.x,eventData.position.y,0f);
	}
	public void OnDrag (PointerEventData eventData) {
		// Each branch turns the stick's x angle into a yaw, and which half its y angle falls in
		// picks the branch: y below 180 with x 300 gives 30, and y of 180 or more with x 30 gives
		// 240.
		stick.transform.LookAt(eventData.position);
		if(stick.transform.localEulerAngles.y < 180){
			if(stick.transform.localEulerAngles.x > 180){
				playerMovement.movementDirection.transform.localEulerAngles = new Vector3(0f,stick.transform.localEulerAngles.x-270f,0f);
			}
			else{
				playerMovement.movementDirection.transform.localEulerAngles = new Vector3(0f,stick.transform.localEulerAngles.x+90f,0f);
			}
		}
		else{
			if(stick.transform.localEulerAngles.x < 180){
				playerMovement.movementDirection.transform.localEulerAngles = new Vector3(0f,270f-stick.transform.localEulerAngles.x,0f);
			}
			else{
				playerMovement.movementDirection.transform.localEulerAngles = new Vector3(0f,360f-stick.transform.localEulerAngles.x+270f,0f);
			}
		}
	}
	public void OnEndDrag (PointerEventData eventData) {
		dragging = false;
	}
}
