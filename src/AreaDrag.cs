/*
 * Lets the player drag the selected unit from a UI area onto the battlefield. On pointer down, a
 * preview object is fetched from BattleGame and placed at the cursor's world position. Dragging
 * moves the preview, and the range indicator too when it is shown. On pointer up, the unit is
 * either deployed at that point or the preview is discarded. Every handler acts only while
 * BattleGame has a unit selected (currentUnit is not -1), the drag and up handlers also need the
 * preview made on pointer down, and all of them need Start to have looked up the controller first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using weldarel.sound;

public class AreaDrag : MonoBehaviour,IDragHandler,IPointerDownHandler,IPointerUpHandler{
	private GameObject clone;
	BattleGame gameController;

	/// <summary>
	/// Drops the preview and clears the selection and range in the controller. It can be called
	/// even when no drag is active.
	/// </summary>
	public void reset(){
		if(clone!=null){
			clone.SetActive(false);
		}
		clone=null;
		gameController.resetUnit ();
		gameController.hideRange ();
	}

	public void OnPointerUp(PointerEventData eventData){
		if(gameController.currentUnit!=-1 && clone!=null){

			if(gameController.canDropUnit ()){
				// The screen point is turned into a world point, with z flattened to 0 so the unit
				// sits on the 2D plane.
				Vector3 pos=Input.mousePosition;
				pos=Camera.main.ScreenToWorldPoint(pos);
				pos.z=0;
				// The drag preview is hidden and the selected unit is deployed at the drop point.
				clone.SetActive(false);
				clone=null;
				gameController.requestUnit(pos.x,pos.y);

			}else{
				// The drop is rejected, so the preview is hidden and the selection is cleared
				// through resetUnit.
				clone.SetActive(false);
				gameController.resetUnit();
			}
			if(gameController.rangeObj.activeSelf){
				gameController.hideRange();
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData){
		if(gameController.currentUnit!=-1 && gameController.canDropUnit())
		{
		Vector3 pos=Input.mousePosition;
		pos=Camera.main.ScreenToWorldPoint(pos);
		pos.z=0;

		clone=gameController.getCurrentUnit();	
		clone.transform.position=pos;
		// Spells only show their range. Other units are reset, put on team 1 and kept from running
		// while previewed, and buildings also show their range.
		if(clone.tag.Equals("Spell")){
			Unit unit= clone.GetComponent<Unit>();
			gameController.showRange(pos,unit);
		}else{
			Unit unit= clone.GetComponent<Unit>();
			unit.reset();
			if(clone.tag.Equals("Building")){
				gameController.showRange(pos,unit);
			}
			unit.team1=true;
			unit.run=false;
		}
		}
	}

	public void OnDrag(PointerEventData eventData){
		if(gameController.currentUnit!=-1 && clone!=null){
			Vector3 pos=Input.mousePosition;
			// Dragging into the bottom 100 screen pixels ends the drop through endDrop instead of
			// moving the preview.
			if(pos.y<=100){
				gameController.endDrop();
			}else{
				pos=Camera.main.ScreenToWorldPoint(pos);
				pos.z=0;
				if(gameController.rangeObj.activeSelf){
					gameController.rangeObj.transform.position=pos;
				}

				clone.transform.position=pos;
			}
		}
	}
	void Start () {
		gameController=GameObject.Find("Game").GetComponent<BattleGame>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
