/*
 * A level-select button. Set stores the package and level indices, then fills the header color,
 * level number, stars, best move and lock icons from the level's saved record. Its collider is
 * enabled only for opened levels. Select plays a click, fades out the background music and loads
 * PlayScene with the stored indices.
 */
using UnityEngine;
using Data;

public class LevelItem : BMRecycler
{
    [SerializeField] private tk2dSlicedSprite titleImage;
    [SerializeField] private tk2dTextMesh levelText;
    [SerializeField] private GameObject[] starObjs;
    [SerializeField] private tk2dTextMesh bestMoveText;
    [SerializeField] private GameObject[] lockObjs;

    private int packageNum;
    private int levelIndex;

    public void Set(int _packageNum, int _levelIndex)
    {
        this.packageNum = _packageNum;
        this.levelIndex = _levelIndex;

        LevelData levelData = DataContainer<Root>.Data.packageData[_packageNum].levels[_levelIndex];

        // Header colors cycle every five packages. Example: package 7 gives 7 % 5 = 2, which
        // selects red.
        switch (_packageNum % 5)
        {
            case 0:
                titleImage.spriteName = "img_header_green";
                break;

            case 1:
                titleImage.spriteName = "img_header_blue";
                break;

            case 2:
                titleImage.spriteName = "img_header_red";
                break;

            case 3:
                titleImage.spriteName = "img_header_orange";
                break;

            case 4:
                titleImage.spriteName = "img_header_purple";
                break;
        }

        // Zero-based index, so level 0 shows "Level 1".
        levelText.text = "Level " + (_levelIndex + 1);

        for (int i = 0; i < starObjs.Length; i++)
        {
            // Example: earnedStar 2 with three star objects shows the first two.
            starObjs[i].SetActive(i < levelData.record.earnedStar);
        }

        // A bestMove of 9999 is shown as "0".
        bestMoveText.text = levelData.record.bestMove == 9999 ? "0" : levelData.record.bestMove.ToString();
        // lockObjs[0] shows for opened levels and lockObjs[1] for locked ones.
        lockObjs[0].SetActive(levelData.record.isOpened);
        lockObjs[1].SetActive(!levelData.record.isOpened);
        // The collider follows the same opened flag as the lock icons.
        GetComponent<BoxCollider>().enabled = levelData.record.isOpened;
    }

    private void Select()
    {
        BMSoundHelper.Play("UIclick");
        BMSoundHelper.StopBGM(0, true, 0.5f);
        // Uses the indices stored by Set, so Set must run first.
        Scene.ChangeTo("PlayScene", packageNum, levelIndex);
    }
}
