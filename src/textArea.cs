/*
 * Fills a TextMesh with a random question text not yet shown, taken from LoadPage's correct or
 * incorrect list. The id comes from the 50-id block chosen by Common.groupQuestion and is redrawn
 * while it is already in the matching used-id list. It is then added to that list. Stored "/n"
 * markers become line breaks and blank segments are dropped.
 */
using UnityEngine;
using System;

public class textArea : MonoBehaviour {
	//The text mesh.
	private Renderer render;
	private TextMesh txt;
	private string stringname;
	private int id;
	GameObject parentObject;
	textArea scriptTextArea;
	int order;
	void Awake () {
		txt = GetComponent<TextMesh>();
		txt.richText =true;
		// Awake needs a parent carrying a PageControl, because order is read from it.
		order = this.transform.parent.GetComponent<PageControl>().getRender;
		render = GetComponent<Renderer>();
	}
	void Start () {
		
	}

	public void LoadContent(){
		bool flag = true;
		while(flag){
			// A groupQuestion outside 1 to 10 leaves id as it was from the previous draw, which is
			// 0 on the first call.
			switch(Common.groupQuestion){
			case 1:
				id = UnityEngine.Random.Range(0,50);
				break;
			case 2:
				id = UnityEngine.Random.Range(50,100);
				break;
			case 3:
				id = UnityEngine.Random.Range(100,150);
				break;
			case 4:
				id = UnityEngine.Random.Range(150,200);
				break;
			case 5:
				id = UnityEngine.Random.Range(200,250);
				break;
			case 6:
				id = UnityEngine.Random.Range(250,300);
				break;
			case 7:
				id = UnityEngine.Random.Range(300,350);
				break;
			case 8:
				id = UnityEngine.Random.Range(350,400);
				break;
			case 9:
				id = UnityEngine.Random.Range(400,450);
				break;
			case 10:
				id = UnityEngine.Random.Range(450,500);
				break;
			}
			// An empty used list accepts the first draw at once.
			if(LoadPage.pageCorrectExits.Count == 0){
				flag = false;
				break;
			}
			// flag ends true only when some stored id equals the draw, which forces another draw;
			// with list {3, 7}, a draw of 7 retries and a draw of 5 is kept.
			for(int i = 0 ; i < LoadPage.pageCorrectExits.Count; i++){
				if(LoadPage.pageCorrectExits[i] == id){
					flag = true;
					break;
				}else{
					flag = false;
				}
			}
		}
		LoadPage.pageCorrectExits.Add(id);
		stringname = LoadPage.listQuestion[id].Data;
		// Example: "A/n /nB" splits into "A", " " and "B"; the blank part is skipped, so A and B
		// land on two lines and the final Trim removes the trailing break.
		string[] questionArr = stringname.Split(new string[] { "/n" }, StringSplitOptions.None);
		string tMessage = string.Empty;
		foreach(string item in questionArr)
		{
			if(item.Trim() != string.Empty)
				tMessage = tMessage + item + "\n";
		}
		txt.text = tMessage.Trim();
	}

	/// <summary>
	/// Same draw as LoadContent, but it checks and records pageInCorrectExits and reads
	/// listQuestionIncorrect.
	/// </summary>
	public void LoadContentInCorrect(){
		bool flag = true;
		while(flag){
			switch(Common.groupQuestion){
			case 1:
				id = UnityEngine.Random.Range(0,50);
				break;
			case 2:
				id = UnityEngine.Random.Range(50,100);
				break;
			case 3:
				id = UnityEngine.Random.Range(100,150);
				break;
			case 4:
				id = UnityEngine.Random.Range(150,200);
				break;
			case 5:
				id = UnityEngine.Random.Range(200,250);
				break;
			case 6:
				id = UnityEngine.Random.Range(250,300);
				break;
			case 7:
				id = UnityEngine.Random.Range(300,350);
				break;
			case 8:
				id = UnityEngine.Random.Range(350,400);
				break;
			case 9:
				id = UnityEngine.Random.Range(400,450);
				break;
			case 10:
				id = UnityEngine.Random.Range(450,500);
				break;
			}
			if(LoadPage.pageInCorrectExits.Count == 0){
				flag = false;
				break;
			}
			for(int i = 0 ; i < LoadPage.pageInCorrectExits.Count; i++){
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
	void Update () {
		
	}
}
