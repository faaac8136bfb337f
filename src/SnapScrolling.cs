/*
 * Builds a horizontal row of level buttons under this content rect and, every physics step, snaps
 * the content to the nearest button while scaling and pulling the buttons around it. Start creates
 * the buttons, marks each locked or unlocked from saved progress, spaces them 400 units apart and
 * stores in buttonPos the content offset for each. ScrollButton, run from FixedUpdate, reads that
 * table and isScrolling, which Scrolling sets from outside. It leaves the content alone while a
 * drag is active or the scroll is still fast.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnapScrolling : MonoBehaviour {

	public int totalButtons;
	/// <summary>
	/// ButtonID holds the nearest index found during the scan, and SelectedButtonID copies it once
	/// the scan ends.
	/// </summary>
	public int ButtonID, SelectedButtonID;
	public float snapSpeed;
	public float scaleSpeed;

	public GameObject buttonPrefab;
	public ScrollRect scrollRect;

	/// <summary>
	/// Both arrays are indexed by button index, so each needs at least totalButtons entries.
	/// </summary>
	public Texture[] bgTexture;
	public Texture[] bgTextureBlack;

	public GameObject[] instButtons;

	public float buttonXSize;

	/// <summary>
	/// Content anchored x for each button, the negation of its laid-out local position; index 0
	/// stays at its default zero.
	/// </summary>
	private Vector2[] buttonPos;
	private RectTransform contentRect;
	/// <summary>
	/// Only x is ever written, so the snap also forces the content's anchored y to 0.
	/// </summary>
	private Vector2 contentVector;

	private int levelsUnlocked;
	private bool isScrolling;

	/// <summary>
	/// Set in Awake, so it refers to the last instance awakened.
	/// </summary>
	public static SnapScrolling instance;

	void Awake ()
	{
		instance = this;
	}

	void Start () 
	{
		contentRect = GetComponent<RectTransform> ();
		buttonXSize = buttonPrefab.GetComponent<RectTransform> ().sizeDelta.x;

		instButtons = new GameObject[totalButtons];
		buttonPos = new Vector2[totalButtons];

		// Buttons with an index below this count are unlocked, e.g. 3 unlocks the buttons named 1
		// to 3.
		levelsUnlocked = PlayerPrefs.GetInt("TotalLevelCompleted");

		for (int i = 0; i < totalButtons; i++)
		{
			instButtons [i] = Instantiate (buttonPrefab, transform, false);
			LevelScript level = instButtons [i].GetComponent<LevelScript>();

			instButtons [i].name = (i + 1).ToString();
			level.levelNo.text = (i + 1).ToString();

			if(i < levelsUnlocked)
			{
				level.UpdateStar(PlayerPrefs.GetInt("LevelStar" + (i+1)));
				level.BG.texture = bgTexture[i];
				level.lockImage.gameObject.SetActive(false);
			}
			else
			{
				level.BG.texture = bgTextureBlack[i];
				level.lockImage.gameObject.SetActive(true);
				level.stars[0].gameObject.SetActive(false);
				level.stars[1].gameObject.SetActive(false);
				level.stars[2].gameObject.SetActive(false);
			}

			// The first button keeps the prefab's position, and its buttonPos entry stays zero.
			if(i == 0)
				continue;

			// Each later button sits 400 units right of the previous one, so with the first at x 0
			// the entries become 0, -400, -800.
			instButtons[i].transform.localPosition = new Vector2 (instButtons[i-1].transform.localPosition.x + 400, instButtons[i].transform.localPosition.y);
			buttonPos[i] = -instButtons [i].transform.localPosition;
		}
	}

	void FixedUpdate ()
	{
		ScrollButton ();
	}

	/// <summary>
	/// Inertia is switched back on only here, when a drag starts.
	/// </summary>
	public void Scrolling(bool scroll)
	{
		isScrolling = scroll;

		if(scroll)
			scrollRect.inertia = true;
	}

	private void ScrollButton()
	{
		// When no drag is active and the content is past the first or last button's offset,
		// inertia is cut so the content stops gliding beyond the ends. At least one button must
		// exist.
		if((contentRect.anchoredPosition.x >= buttonPos[0].x && !isScrolling) || (contentRect.anchoredPosition.x <= buttonPos[buttonPos.Length-1].x && !isScrolling))
		{
			scrollRect.inertia = false;
		}

		float nearestDistance = float.MaxValue;

		// The strict less-than keeps the lower index on a tie, e.g. content x -200 picks button 0
		// over button 1.
		for(int i=0;i<totalButtons;i++)
		{
			float distance = Mathf.Abs(contentRect.anchoredPosition.x - buttonPos[i].x);

			if(distance < nearestDistance)
			{
				nearestDistance = distance;
				ButtonID = i;
			}

		}


		SelectedButtonID = ButtonID;
		// SmoothStep clamps t to 0..1 and moves an eased fraction of the way each step; with
		// scaleSpeed 10 and a 0.02 step, t 0.2 eases to 0.104, so a scale of 0.9 becomes about
		// 0.91.
		instButtons [SelectedButtonID].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID].transform.localScale.x, 1f, scaleSpeed * Time.fixedDeltaTime),
			Mathf.SmoothStep (instButtons [SelectedButtonID].transform.localScale.y, 1f, scaleSpeed * Time.fixedDeltaTime));

		// Buttons one away shrink toward 0.9 and are drawn to 400 units either side of the
		// selected button's laid-out x, with their y set to 0.
		if((SelectedButtonID - 1) >= 0)
		{
			instButtons [SelectedButtonID-1].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-1].transform.localScale.x, 0.9f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID-1].transform.localScale.y, 0.9f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID-1].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-1].transform.localPosition.x, -buttonPos[SelectedButtonID].x - 400, scaleSpeed * Time.fixedDeltaTime),0);
		}

		if((SelectedButtonID + 1) < instButtons.Length)
		{
			instButtons [SelectedButtonID+1].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+1].transform.localScale.x, 0.9f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID+1].transform.localScale.y, 0.9f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID+1].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+1].transform.localPosition.x, -buttonPos[SelectedButtonID].x + 400, scaleSpeed * Time.fixedDeltaTime),0);
		}



		// Buttons two away go to 0.7, placed 350 beyond the adjacent slot; buttons three away
		// shrink toward zero, and buttons further out are not touched.
		if((SelectedButtonID - 2) >= 0)
		{
			instButtons [SelectedButtonID-2].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-2].transform.localScale.x, 0.7f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID-2].transform.localScale.y, 0.7f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID-2].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-2].transform.localPosition.x, -buttonPos[SelectedButtonID-1].x - 350, scaleSpeed * Time.fixedDeltaTime),0);
		}

		if((SelectedButtonID + 2) < instButtons.Length)
		{
			instButtons [SelectedButtonID+2].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+2].transform.localScale.x, 0.7f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID+2].transform.localScale.y, 0.7f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID+2].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+2].transform.localPosition.x, -buttonPos[SelectedButtonID+1].x + 350, scaleSpeed * Time.fixedDeltaTime),0);
		}



		if((SelectedButtonID - 3) >= 0)
		{
			instButtons [SelectedButtonID-3].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-3].transform.localScale.x, 0f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID-3].transform.localScale.y, 0f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID-3].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID-3].transform.localPosition.x, -buttonPos[SelectedButtonID-2].x - 350, scaleSpeed * Time.fixedDeltaTime),0);
		}

		if((SelectedButtonID + 3) < instButtons.Length)
		{
			instButtons [SelectedButtonID+3].transform.localScale = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+3].transform.localScale.x, 0f, scaleSpeed * Time.fixedDeltaTime),
				Mathf.SmoothStep (instButtons [SelectedButtonID+3].transform.localScale.y, 0f, scaleSpeed * Time.fixedDeltaTime));

			instButtons [SelectedButtonID+3].transform.localPosition = new Vector2 (Mathf.SmoothStep (instButtons [SelectedButtonID+3].transform.localPosition.x, -buttonPos[SelectedButtonID+2].x + 350, scaleSpeed * Time.fixedDeltaTime),0);
		}



		// A speed of exactly 400 neither cuts inertia nor skips the snap.
		float speed = Mathf.Abs(scrollRect.velocity.x);
		if(speed < 400 && !isScrolling)
		{
			scrollRect.inertia = false;
		}

		// There is no snapping during a drag or above 400, so a fling can pass several buttons
		// before settling.
		if(isScrolling || speed > 400)
			return;



		// Eases the content toward the nearest button's offset at snapSpeed.
		contentVector.x = Mathf.SmoothStep (contentRect.anchoredPosition.x, buttonPos [SelectedButtonID].x, snapSpeed * Time.fixedDeltaTime);
		contentRect.anchoredPosition = contentVector;
	}
}
