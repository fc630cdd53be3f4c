/*
 * Snaps a horizontal ScrollRect to evenly spaced pages and enlarges the current item. Page
 * positions are normalized values in points; NextItem, PreviousItem and DragEnd move targetH and
 * set LerpH, and Update eases the scroll position toward it each frame. Update also derives index
 * from the nearest page, which drives item scaling, hides the next or previous button at either
 * end and sets the flags that gate NextItem and PreviousItem. OnEnable repeats the Start setup and
 * restores the position Start cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour {

	[Tooltip ("how many screens or pages are there within the content (steps)")]
	public int screens = 1;
	[Tooltip ("Snap vertically")]
	public bool snapInV = true;
	[Tooltip ("Snap horizontally")]
	public bool snapInH = true;
	public bool enableScaling = true; 
	[Tooltip ("Scroll speed")]
	public float scrollSpeed = 2f;
	private float scrollSpeedLst = 1f;
	public int index = 1;
	public float index1 = 1f;
	private float stepSize;
	private float[] points;
	private ScrollRect scroll;
	private bool LerpH;
	private float targetH;
	private bool LerpV;
	private float targetV;
	public RectTransform[] items;
	public GameObject next_btn;
	public GameObject previous_btn;


	bool screen_fwd = true;
	bool screen_bkw = true;
	float scroll_cache = -1f;
	// Use this for initialization
	private void  OnEnable()
	{

		scroll = gameObject.GetComponent<ScrollRect> ();
		scroll.inertia = false;

		//calculate points
		if (screens > 0) {
			points = new float[screens];

			// For 5 screens the step is 0.25, giving points 0, 0.25, 0.5, 0.75 and 1.
			stepSize = 1.0f / (screens-1);

			for (int i = 1; i < screens; i++) // points [0] stays 0, also for one screen, whose step is infinite
			{
				points [i] = i * stepSize;
			}
		} 
		else 
		{
			points [0] = 0;
		}

		if (enableScaling == true) 
		{
			DragEnd ();
			PreviousItem ();
		}

		// Start stores targetH in the cache, so every enable after the first jumps straight back
		// to that position; on the first enable the cache is still -1 and Start runs afterwards.
		if (scroll_cache != -1f) {
			targetH = scroll_cache;
			scroll.horizontalNormalizedPosition = scroll_cache;
		}
	}

	void Start () 
	{
		scroll = gameObject.GetComponent<ScrollRect> ();
		scroll.inertia = false;

		//calculate points
		if (screens > 0) {
			points = new float[screens];

			stepSize = 1.0f / (screens-1);

			for (int i = 1; i < screens; i++) // points [0] stays 0, also for one screen, whose step is infinite
			{
				points [i] = i * stepSize;
			}
		} 
		else 
		{
			points [0] = 0;
		}

		if (enableScaling == true) 
		{
			DragEnd ();
			PreviousItem ();
		}

		if (Game_Manager.isLevel_Continue) 
		{
			if (Game_Manager.current_Level_unlocked > 3) {
				NextItem ();
			}
		}
		scroll_cache = targetH;
	

	}
	

	void Update ()
	{
		//if we haven't reached our target yet - keep scrolling to it
		if(LerpH)
		{
			// Lerp clamps its factor to 1 and is not scaled by frame time: with speed 2 and
			// elasticity 0.1 it closes 20% of the gap per frame, while the factor 5 set on
			// wrap-around makes it 1 and jumps at once.
			scroll.horizontalNormalizedPosition = Mathf.Lerp (scroll.horizontalNormalizedPosition, targetH, (scrollSpeed * scrollSpeedLst * scroll.elasticity));

			//if we're there - stop lerping
			if (Mathf.Approximately (scroll.horizontalNormalizedPosition, targetH))
			{
				LerpH = false;
				scrollSpeedLst = 1f;
			}
		}	

		if(LerpV)
		{
			scroll.verticalNormalizedPosition 	= Mathf.Lerp (scroll.verticalNormalizedPosition	 , targetV, (scrollSpeed * scroll.elasticity));

			if(Mathf.Approximately(scroll.verticalNormalizedPosition 	, targetV))LerpV 	= false;
		}

		//scaling of items
		if (enableScaling == true) 
		{
			for (int i = 0; i < items.Length; i++) 
			{
				if (i == index) {
					items [i].localScale = Vector3.Lerp (items [i].localScale, new Vector3 (1.2f, 1.2f, 1.2f), 0.3f);
				} else {
					items [i].localScale = Vector3.Lerp (items [i].localScale, new Vector3 (0.5f, 0.5f, 0.5f), 0.3f);
				}
			}
		}

		// Counts pages from the right end: with 5 screens, a position nearest 0.75 gives
		// (1-0.75)/0.25 = 1, position 1 gives 0 and position 0 gives 4.
		index = Mathf.CeilToInt ((1 - points [FindNearest (scroll.horizontalNormalizedPosition, points)]) / stepSize);
		if (index == screens - 1) {
			previous_btn.SetActive (false);
			screen_bkw = false;
		} else {
			previous_btn.SetActive (true);
			screen_bkw = true;
		}

		if (index < 1) {
			next_btn.SetActive (false);
			screen_fwd = false;
		} else {
			next_btn.SetActive (true);
			screen_fwd = true;
		}
	}
	public void DragEnd()
	{
		float difference = 0.02f;
		// Compares with the position recorded by OnDrag; a move beyond 0.02 either way steps a
		// page, otherwise the view settles on the nearest point.
		float diff1 = scroll.horizontalNormalizedPosition - index1;

		if (scroll && snapInH) {
			if (diff1 > difference) {
				NextItem ();
			} else if (diff1 < -difference) {
				PreviousItem ();
			} else {
				targetH = points [FindNearest (scroll.horizontalNormalizedPosition, points)];
				LerpH = true;
			}
		}

		if (scroll && snapInV) 
		{
		}
			
	}

	public void NextItem()
	{
		
		if (screen_fwd) 
		{
			// Steps from the previous target rather than the current position; passing 1 wraps to
			// 0 at five times the speed.
			targetH += stepSize;
			scrollSpeedLst = 1f;
			if (targetH > 1f) {
				targetH = 0f;
				scrollSpeedLst = 5f;
			}
			LerpH = true;
			PlaySound.instance.PlayButtonSound ();

		} 

	}

	public void PreviousItem()
	{
		if (screen_bkw) 
		{
			targetH -= stepSize;
			scrollSpeedLst = 1f;
			if (targetH < 0f) {
				targetH = 1f;
				scrollSpeedLst = 5f;
			}
			LerpH = true;
			PlaySound.instance.PlayButtonSound ();
		}
	}

	public void OnDrag()
	{
		LerpH = false;
		LerpV = true;
		index1 = scroll.horizontalNormalizedPosition;
	}

	int FindNearest(float f, float[] array)
	{
		float distance = Mathf.Infinity;
		int output = 0;
		for (int index = 0; index < array.Length; index++) {
			// The strict comparison keeps the lower index on ties; an empty array gives 0.
			if (Mathf.Abs (array [index] - f) < distance) {
				distance = Mathf.Abs (array [index] - f);
				output = index;
			}
		}
		return output;
	}

}
