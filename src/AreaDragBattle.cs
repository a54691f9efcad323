using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The card battle's drop area: release over the field plays the selected card at that point.
/// </summary>
public class AreaDragBattle : MonoBehaviour,IPointerUpHandler{
	BattleScene battleScene;

	public void OnPointerUp(PointerEventData eventData){
		if(battleScene.currentUnit!=-1 && battleScene.canDropUnit()){
			Vector3 pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The simulation refuses the card when the team's mana is too low.
			battleScene.requestUnit(pos.x,pos.y);
			battleScene.resetUnit();
		}
	}

	void Start () {
		battleScene=FindObjectOfType<BattleScene>();
	}
}
