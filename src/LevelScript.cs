/*
 * Drives one level tile. The level number comes from the GameObject's name. A click acts only when
 * that level is unlocked and the tile is the one SnapScrolling reports as selected. UpdateStar
 * fills in earned stars.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelScript : MonoBehaviour {
    public RawImage[] stars;
    public Texture[] starTexture;
    public RawImage BG;
    public RawImage lockImage;
    public Text levelNo;

    void Start() {
        gameObject.GetComponent<Button>().onClick.AddListener(() => { Level_Click(); });
    }

    public void UpdateStar(int starCount) {
        // Only the first starCount stars change texture; the rest keep theirs. starCount must not
        // exceed stars.Length.
        for (int j = 0; j < starCount; j++) {
            stars[j].texture = starTexture[1];
        }
    }

    public void Level_Click() {


        // int.Parse throws if the object's name is not a whole number, for example "Level3".
        int level = int.Parse(gameObject.name);

        if (PlayerPrefs.GetInt("TotalLevelCompleted") >= level) {

            // SelectedButtonID is zero-based, so tile "5" responds only when button 4 is snapped.
            // A tap on any other unlocked tile does nothing.
            if (SnapScrolling.instance.SelectedButtonID == level - 1) {
                UIManager.Instance.ClickSoundPlay();

                if (level >= 26 && level <= 30) {
                    level = Random.Range(1, 25);
                }

                GoogleMobileAdsDemoScript.Instance.LogEvent("Level_Panel", "Clicked", "Level" + level, 1);

                PlayerPrefs.SetInt("LevelNo", level);
                SceneManager.LoadScene("Load");
                GoogleMobileAdsDemoScript.Instance.HideBanner();
                GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
            }

        }

    }
}
