/*
 * Shows an unused text from the incorrect question list, drawn from the whole 0 to 499 id range
 * and recorded in pageInCorrectExits, which textArea's incorrect loader shares. SetSortingOrder
 * only sets a flag; the next Update lifts the renderer one above the parent PageControl's order,
 * once.
 */
using UnityEngine;
using System;

public class textAreaInCorrect : MonoBehaviour {
	//The text mesh.
	private TextMesh txt;
	private string stringname;
	private int id;
	private bool raiseOrder;
	private int order;
	private Renderer render;
	void Awake () {
		txt = GetComponent<TextMesh>();
		raiseOrder = false;
		order = this.transform.parent.GetComponent<PageControl>().getRender;
		render = GetComponent<Renderer>();
	}
	void Start () {
		
	}

	public void LoadContent(){
		bool flag = true;
		while(flag){
			// Range's upper bound is exclusive, so ids run 0 to 499 and listQuestionIncorrect must
			// hold at least 500 entries.
			id = UnityEngine.Random.Range(0,500);
			if(LoadPage.pageInCorrectExits.Count == 0){
				// Any id will do on an empty list; it is added after the loop.
				break;
			}
			for(int i =0; i < LoadPage.pageInCorrectExits.Count; i++){
				if(LoadPage.pageInCorrectExits[i] == id){
					flag = true;
					break;
				}else{
					flag = false;
				}
			}
		}
		LoadPage.pageInCorrectExits.Add(id);
		stringname = LoadPage.listQuestionIncorrect[id].Data;
		string[] questionArr = stringname.Split(new string[] { "/n" }, StringSplitOptions.None);
		string tMessage = string.Empty;
		foreach(string item in questionArr)
		{
			if(item.Trim() != string.Empty)
				tMessage = tMessage + item + "\n";
		}
		txt.text = tMessage.Trim();
	}

	public void SetSortingOrder(){
		raiseOrder=true;
	}
	void Update () {
		if (raiseOrder) {
			render.sortingOrder = order + 1;
			raiseOrder=false;
		}
	}
}
