using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Town scene controller: shows owned buildings, handles buy, go-to-title and go-to-work buttons,
/// and saves the owned count when destroyed.
/// </summary>
public class TownScript : MonoBehaviour {
	private Vector2 posTouchBegin;//vị trí chạm
	private Vector2 posTouchEnd;//vị trí chạm
	public GameObject[] listItem = new GameObject[10];// danh sách item
	public GameObject[] showTown = new GameObject[10];//danh sách hiển thị có những thị trấn nào
	public tk2dSprite[] listScriptItem = new tk2dSprite[10];//danh sách sprite của item
	/// <summary>
	/// Prices, sprite ids and names are indexed in parallel with listItem and showTown; all must
	/// keep the same length and order.
	/// </summary>
	private int[] listPriceItem = new int[]{150, 600, 1000, 1200, 2000, 3000, 4000, 5000, 15000, 33333};//giá mua
	/// <summary>
	/// Sprite id written to the database and shown once the building at this index is owned.
	/// </summary>
	private int[] listSpriteID = new int[]{36, 34, 17, 35, 10, 30, 31, 8, 6, 32};//id của sprite
	// danh sách tên của sprite
	private string[] listNameItem = new string[]{"にゃんこハウス", "にゃんこアパート", "にゃんこマンション", "にゃんこ公園", "にゃんこ広場", "にゃんこ商店街", "にゃんこスクール", "にゃんこビル", "にゃんこタワー", "黄金のにゃんこ像"};
	public GameObject buttonGoTitle;//nút quyats ve trang chú
	public GameObject buttonGoWork;//nút di den nơi làm việc
	public GameObject buttonBuy;//nút mua
	public GameObject buttonCancle;//nut hủy khi confirm
	public GameObject itemDetail;//sprite của item
	public GameObject itemDetail2;//sprite của item
	public TextMesh textPrice;//giá muốn mua
	public TextMesh textPrice2;//gia muốn mừa
	public TextMesh textName1;//TextMesh tên item
	public TextMesh textName2;//TextMesh tên item
	public GameObject dialogBuy;//dialog khi user chon 1 thị trấn
	public GameObject dialogMana;//dialog khi user ko có đủ 5 nyans
	public GameObject dialogNotEnoughMoney;// dialog khi không đủ tiền
	public TextMesh textTotalMoney;// GameObject số tiền sẽ lấy
	public GameObject nyankoTown;//animation mèo
	public GameObject buttonClose1;//nút đóng dialog show thị trấn
	public GameObject buttonClose2;//nút đóng dialog mana
	private bool isShowDialog;//biến kiểm tra xem dialog có show không
	private int idButton;//giá trị của button nào dduocj bấm
	private int indexTownSelect;//giá trị của index thị trấn chọn
	public Camera myCamera;
	private DataService ds;//check xem user có thị trấn nào ko?
	private int numOfTownHave;
	public GameObject scrollView;//screoll List các thị trấn   
	private BoxCollider boxColliderScroll;
	private List<Town> listTown;
	private int dem = 0;
	/// <summary>
	/// Item sprites are cached here before Start, because ShowTowns in Start writes to
	/// listScriptItem.
	/// </summary>
	void Awake () {
		for(int i = 0 ; i < listItem.Length; i++){
			LoadItemScript(i, listItem[i]);
		}
		textTotalMoney.GetComponent<Renderer>().sortingLayerName = "Component";
		textPrice.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textPrice2.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textPrice.GetComponent<Renderer>().sortingOrder = 10;
		textPrice2.GetComponent<Renderer>().sortingOrder = 10;
		textName1.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textName2.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textName1.GetComponent<Renderer>().sortingOrder = 10;
		textName2.GetComponent<Renderer>().sortingOrder = 10;
		// Replays the cat animation every 3 seconds, starting immediately.
		InvokeRepeating("AnimationNyanko", 0f, 3f);
		boxColliderScroll = scrollView.GetComponent<BoxCollider>();
	}
    void Start(){
		SoundControl.instance.PlaySoundBGTown();
		StartSync ();
    	textTotalMoney.text = Common.salery + "nyan" ;
    	Common.quitgame = false;
    }

	private void StartSync()
    {
        // The PlayerPrefs flag makes the table drop-and-create run only on the first launch; later
        // launches keep owned buildings.
        ds = new DataService("tempDatabase.db");
		// Load Database
        if (PlayerPrefs.GetInt("CreateDBNyanKo") == 0)
        {
			//Create Database
            ds.CreateDB();
			//Update database
			PlayerPrefs.SetInt("CreateDBNyanKo", 1);
        }
        var towns = ds.GetTown();
        ShowTowns(towns);
    }
	// nếu có thị trấn nào trong database thì show lên
    private void ShowTowns(IEnumerable<Town> town)
    {
        // Each stored row's Id is used as an array index, so it must stay within 0 to 9.
        foreach (var c in town)
        {
			// dem is a field and is not reset here, so calling this twice would double the count.
			dem++;
			listScriptItem[c.Id].spriteId = c.Sprite2dID;
			showTown[c.Id].SetActive(true);
        }
		// Saved to PlayerPrefs in OnDestroy.
		numOfTownHave = dem;
    }
	// load sprite của item
    private void LoadItemScript(int _stt, GameObject _item){
		listScriptItem[_stt] = _item.GetComponent<tk2dSprite>();
	}
	// xu li ng di
    void Update () {
		// Escape also stands for the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) // windows back button is Esc
			Application.LoadLevel("SceneLoad"); // go back like android back button
    }
	//Bat su kien chạm vào màn hình
    void OnEnable() {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    void OnDisable() {
        UnsubscribeEvent();
    }
    /// <summary>
    /// Handlers are removed on both disable and destroy; removing a handler that is not attached
    /// does nothing.
    /// </summary>
    void OnDestroy() {
        UnsubscribeEvent();
		PlayerPrefs.SetInt("numOfTownHave", numOfTownHave);
    }
    private void UnsubscribeEvent() {
        // UnSubscribe to all events
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    //Chạm vào màn hình
    public void On_TouchStart(Gesture gesture) {
		// The start position is kept so On_TouchUp can tell a tap from a scroll drag.
		posTouchBegin = gesture.GetTouchToWorldPoint(10f);
		// Chạm vào button close
		if (gesture.pickedObject == buttonClose1) {
			SoundControl.instance.PlaySoundButtonCancle();
			buttonClose1.transform.DOScale(new Vector2(0.9f,0.9f), 0.5f);
		} else if(gesture.pickedObject == buttonClose2){
			SoundControl.instance.PlaySoundButtonCancle();
			buttonClose2.transform.DOScale(new Vector2(0.9f,0.9f), 0.5f);
		}else if (gesture.pickedObject == buttonGoTitle && !isShowDialog) {
			SoundControl.instance.PlaySoundButtonOK();
			idButton = 1;
			buttonGoTitle.transform.DOScale(0.9f, 0.2f);
		} else if (gesture.pickedObject == buttonBuy) {
			SoundControl.instance.PlaySoundButtonOK();
			idButton = 2;
			buttonBuy.transform.DOScale(0.9f, 0.2f);
		} else if (gesture.pickedObject == buttonCancle) {
			SoundControl.instance.PlaySoundButtonCancle();
			idButton = 3;
			buttonCancle.transform.DOScale(0.9f, 0.2f);
		} else if (gesture.pickedObject == buttonGoWork){
			SoundControl.instance.PlaySoundButtonOK();
			idButton = 4;
			buttonGoWork.transform.DOScale(0.9f, 0.2f);
		}
    }
    // cham va di chuyen
    public void On_TouchDown(Gesture gesture) {
		
    }
	//Cham vao man hinh roi nhac the touch
	public void On_TouchUp(Gesture gesture) {
		// Item taps and the title button are ignored while a dialog is open; an owned building
		// (its town shown) opens nothing.
		if (!isShowDialog) {
			for (int i = 0; i < listItem.Length; i++) {
				if (gesture.pickedObject == listItem [i] && !showTown [i].activeSelf) {
					posTouchEnd = gesture.GetTouchToWorldPoint (10f);
					// A horizontal move under 1 world unit counts as a tap; a longer move is a
					// scroll and opens nothing.
					if (Mathf.Abs (posTouchEnd.x - posTouchBegin.x) < 1) {
						indexTownSelect = i;
						isShowDialog = true;
						// The scroll collider is disabled while a dialog is open so dialog taps do
						// not scroll the list.
						boxColliderScroll.enabled = false;
						// Equal money is enough: with 150 nyan the 150 item opens the buy dialog.
						if (Common.salery >= listPriceItem [i]) {
							dialogBuy.SetActive (true);
							itemDetail.GetComponent<tk2dSprite>().spriteId 
								= listItem [i].GetComponent<tk2dSprite>().spriteId;
							textPrice.text = listPriceItem [i].ToString () + "nyan";
							textName1.text = listNameItem [i];
						} else {
							itemDetail2.GetComponent<tk2dSprite>().spriteId 
								= listItem [i].GetComponent<tk2dSprite>().spriteId;
							textPrice2.text = listPriceItem [i].ToString () + "nyan";
							textName2.text = listNameItem [i];
							dialogNotEnoughMoney.SetActive (true);
						}
					}
				}
			}
			if (gesture.pickedObject == buttonGoTitle){
				// The action runs only after the release tween finishes, through TouchDone.
				buttonGoTitle.transform.DOScale(1f, 0.2f).OnComplete (TouchDone);
			}
		} 
		if (gesture.pickedObject == buttonGoWork){
			buttonGoWork.transform.DOScale(1f, 0.2f).OnComplete (TouchDone);
		}else if (gesture.pickedObject == buttonBuy){
			buttonBuy.transform.DOScale(1f, 0.2f).OnComplete (TouchDone);
		}
		else if (gesture.pickedObject == buttonCancle) {
			buttonCancle.transform.DOScale(1f, 0.2f).OnComplete (TouchDone);
		}
		else if(gesture.pickedObject == buttonClose1){
			buttonClose1.transform.DOScale(new Vector2(1f,1f), 0.5f);
			dialogNotEnoughMoney.SetActive (false);
			isShowDialog = false;
			boxColliderScroll.enabled = true;
		}else if(gesture.pickedObject == buttonClose2){
			buttonClose2.transform.DOScale(new Vector2(1f,1f), 0.5f);
			dialogMana.SetActive (false);
			isShowDialog = false;
			boxColliderScroll.enabled = true;
		}
	}
	//Animation
	void AnimationNyanko(){
		nyankoTown.GetComponent<tk2dSpriteAnimator>().Play();
	}
	//Button touch done.
	void TouchDone(){
		if (idButton == 1 && !Common.quitgame) {
			// The camera is destroyed right away, before the next scene loads.
			DestroyImmediate(myCamera.gameObject);
			Application.LoadLevel ("SceneLoad");
		} else if (idButton == 2 && !Common.quitgame) {
			BuyTown ();
		} else if (idButton == 3 && !Common.quitgame) {
			dialogBuy.SetActive(false);
			isShowDialog = false;
			boxColliderScroll.enabled = true;
		} else if (idButton == 4 && !Common.quitgame) {
			// Going to work costs timeStep of mana and is saved before the scene changes; with less
			// mana the mana dialog opens instead.
			if(ManaScript.mana >= ManaScript.timeStep){
				ManaScript.mana -= ManaScript.timeStep;
				PlayerPrefs.SetInt("mana", ManaScript.mana);
				DestroyImmediate(myCamera.gameObject);
				Application.LoadLevel("WorkScene");
			}else{
				dialogNotEnoughMoney.SetActive(false);
				dialogMana.SetActive(true);
				isShowDialog = true;
				boxColliderScroll.enabled = false;
			}
			
		}
	}
	//Buy
	void BuyTown(){
		dialogBuy.SetActive(false);
		isShowDialog = false;
		boxColliderScroll.enabled = true;
		// The price was checked against salary when the dialog opened, so this stays at zero or
		// above.
		Common.salery -= listPriceItem [indexTownSelect];
		textTotalMoney.text = Common.salery + "nyan" ;
		PlayerPrefs.SetInt("SaleryNyanKo", Common.salery);
		showTown[indexTownSelect].SetActive(true);
		// The town index is the row Id, matching the index ShowTowns reads back.
		ds.CreateTown(indexTownSelect, listSpriteID[indexTownSelect]);
		listScriptItem[indexTownSelect].spriteId = listSpriteID[indexTownSelect];
		numOfTownHave++;
	}
}
