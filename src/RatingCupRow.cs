/*
 * Lays out one country row after its fields are filled. Setup stretches the border across the
 * screen, paints a first place in goodcolor, and fills a row the server lacks with the viewer's
 * own flag. It also widens the highlight behind the viewer's row or a row whose fill is already
 * on.
 */
using UnityEngine;

/// <summary>
/// Leaderboard row for one country; laid out like the player and squad rows.
/// </summary>
public class RatingCupRow : MonoBehaviour
{
    public tk2dTextMesh posemesh;
    public tk2dSprite flagicon;
    public tk2dTextMesh flagname;
    public GameObject cup1;
    public tk2dTextMesh cup1Value;
    public GameObject cup2;
    public tk2dTextMesh cup2Value;
    public tk2dTextMesh rankpoints;

    public bool isFirstPlace;
    public Color goodcolor;

    public tk2dSlicedSprite border;
    public GameObject fill;
    public GameObject BlackBG;

    public bool foundonserver = true;
    public bool ismyself = false;

    /// <summary>
    /// A country absent from the list shows "not found" with the viewer's own flag.
    /// </summary>
    public void Setup()
    {
        // The width is twice the screen's right extent less 272: with xMax 640, borderX is 368 and
        // the border 736 wide, its height kept.
        float borderX = tk2dCamera.Instance.ScreenExtents.xMax - 272;
        border.dimensions = new Vector2(borderX * 2, border.dimensions.y);
        if (isFirstPlace)
        {
            posemesh.color = goodcolor;
            flagname.color = goodcolor;
            rankpoints.color = goodcolor;
        }
        if (!foundonserver)
        {
            posemesh.text = Localization.GetTranslationForWord(Localization.GetWord("RATING_NOTFOUND"));
            // maxChars is raised to the text's length so the translation is not cut short when
            // committed.
            posemesh.maxChars = posemesh.text.Length;
            posemesh.Commit();
            // SAUser.flag_id indexes ServerData.flagInfo. The flag's name serves as the sprite
            // name and also as the word translated for the caption, which is upper-cased.
            string flag = ServerData.flagInfo[SAUser.flag_id].name;
            flagicon.SetSprite(flag);
            flagname.text = Localization.GetTranslationForWord(Localization.GetWord(flag)).ToUpper();
        }
        // The highlight shows for the viewer's own row or when fill is already active in the
        // hierarchy. Both parts must carry a tk2dSlicedSprite; otherwise GetComponent gives null
        // and the resize throws.
        if (ismyself || fill.activeInHierarchy)
        {
            BlackBG.SetActive(true);
            BlackBG.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, BlackBG.GetComponent<tk2dSlicedSprite>().dimensions.y);
            fill.SetActive(true);
            fill.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(borderX * 2, fill.GetComponent<tk2dSlicedSprite>().dimensions.y);
        }
    }
}
