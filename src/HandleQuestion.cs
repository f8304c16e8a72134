using UnityEngine;

/// <summary>
/// Swipe input of one page. A swipe on the front page that is long enough throws it out
/// (MoveOut, which scores it as rejected); a shorter one puts it back.
/// </summary>
public class HandleQuestion : MonoBehaviour
{
	/// <summary>World units a swipe must cover to throw the page.</summary>
	const float swipeToThrow = 1.5f;
	PageControl page;

	void Awake () {
		page = GetComponent<PageControl>();
	}

	void OnEnable () {
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	void OnDisable () {
		UnsubscribeEvent();
	}

	void OnDestroy () {
		UnsubscribeEvent();
	}

	void UnsubscribeEvent () {
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	public void On_SwipeEnd (Gesture gesture) {
		// Only the front page can be swiped, once its move to the front has ended.
		if (!page.canSwipe || !page.canMoveSwipe || Common.quitgame) {
			return;
		}
		if (gesture.swipeLength >= swipeToThrow) {
			page.MoveOut();
		} else {
			page.ResetPosition();
		}
	}
}
