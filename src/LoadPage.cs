using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Deals the question pages of the work scene. Three pages sit under this object: the front one
/// (path 0) takes taps and swipes, the two behind wait. An answered page goes to the back with a
/// new question and the next one comes forward.
/// </summary>
public class LoadPage : MonoBehaviour
{
	public static int score;
	public static float getSalery;
	public static int getRenderPage;
	public static List<int> pageCorrectExits = new List<int>();
	public static List<int> pageInCorrectExits = new List<int>();
	/// <summary>Right and wrong statements, 500 each; the index is the question id.</summary>
	public static List<Question> listQuestion;
	public static List<Question> listQuestionIncorrect;
	public int countAnswer;
	/// <summary>Front page first.</summary>
	List<PageControl> pages = new List<PageControl>();
	GameObject objTrue;
	GameObject objFalse;

	void Awake () {
		score = 0;
		getSalery = 0;
		countAnswer = 0;
		Common.numberCorrectContinuous = 0;
		Common.levelConcentrate = 0;
		Common.answerCorrect = 0;
		Common.answerInCorrect = 0;
		pageCorrectExits.Clear();
		pageInCorrectExits.Clear();
		if (listQuestion == null) {
			LoadQuestion();
		}
		// The pages look the marks up by tag, so they are made while the marks are still shown.
		objTrue = GameObject.FindWithTag("True");
		objFalse = GameObject.FindWithTag("False");
		for (int i = 0; i < 3; i++) {
			pages.Add(CreatePage(i));
		}
	}

	/// <summary>
	/// Each line of Resources/questions.txt is "1|text" for a right statement or "0|text" for a
	/// wrong one.
	/// </summary>
	void LoadQuestion () {
		listQuestion = new List<Question>();
		listQuestionIncorrect = new List<Question>();
		TextAsset data = (TextAsset)Resources.Load("questions", typeof(TextAsset));
		foreach (string line in data.text.Split('\n')) {
			string[] item = line.Trim().Split('|');
			if (item.Length == 2) {
				Question question = new Question { Answer = int.Parse(item[0]), Data = item[1] };
				(question.Answer == 1 ? listQuestion : listQuestionIncorrect).Add(question);
			}
		}
	}

	PageControl CreatePage (int numPath) {
		GameObject page = new GameObject("page" + numPath);
		page.SetActive(false);
		page.transform.parent = transform;
		page.transform.localPosition = new Vector3(0, -4.3f, 0);
		// Sprite 0 is the front page, 27 a page behind (as MovingFocusQuestion and MoveNextPage set).
		page.AddComponent<tk2dSprite>().spriteId = numPath == 0 ? 0 : 27;
		GameObject text = CreateChild("text", page);
		text.AddComponent<TextMesh>();
		text.AddComponent<Renderer>();
		text.AddComponent<textArea>();
		GameObject collision = CreateChild("collisionAnswer", page);
		collision.AddComponent<BoxCollider2D>().enabled = false;
		GameObject stamp = CreateChild("conDau", page);
		stamp.AddComponent<tk2dSprite>();
		stamp.SetActive(false);
		PageControl pageControl = page.AddComponent<PageControl>();
		pageControl.collisionAnswer = collision;
		pageControl.conDau = stamp;
		page.AddComponent<HandleQuestion>();
		getRenderPage = 3 - numPath;
		page.SetActive(true);
		return pageControl;
	}

	GameObject CreateChild (string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Gives the page a right or wrong question, at random, from the current group.
	/// </summary>
	void SetContent (PageControl page) {
		page.correct = Random.Range(0, 2) == 0;
		textArea text = page.transform.GetChild(0).GetComponent<textArea>();
		if (page.correct) {
			text.LoadContent();
		} else {
			text.LoadContentInCorrect();
		}
	}

	/// <summary>
	/// Called when the clock starts: deals the three pages and opens the front one.
	/// </summary>
	public void FirstLoad () {
		for (int i = 0; i < pages.Count; i++) {
			SetContent(pages[i]);
			pages[i].MovingForPath(i);
		}
		pages[0].SetCollisionEnable();
	}

	/// <summary>
	/// Called by the answered page when its exit ends: the page behind comes to the front, the last
	/// moves up and the answered page goes to the back with a new question.
	/// </summary>
	public void setQuestion () {
		PageControl answered = pages[0];
		pages.RemoveAt(0);
		pages.Add(answered);
		objTrue.SetActive(false);
		objFalse.SetActive(false);
		pages[0].enabled = true;
		pages[0].GetComponent<HandleQuestion>().enabled = true;
		pages[0].MovingFocusQuestion();
		pages[0].SetCollisionEnable();
		pages[1].MovingFocusQuestionTwo();
		SetContent(answered);
		answered.MoveNextPage();
	}
}
