/*
 * A package-select button. Set stores the package number, picks a header bar color from the
 * package's display name, and shows its icon, star totals and lock state. The collider is enabled
 * only for opened packages. Select plays a click and loads LevelScene for the stored package.
 */
using UnityEngine;
using PriveLio;
using Data;

public class PackageItem : BMRecycler
{
    [SerializeField] private tk2dSlicedSprite titleImage;
    [SerializeField] private tk2dTextMesh titleText;
    [SerializeField] private tk2dSlicedSprite packageImage;
    [SerializeField] private tk2dTextMesh starCount;
    [SerializeField] private GameObject lockObjs;

    private int packageNum;

    public void Set(int _packageNum)
    {
        this.packageNum = _packageNum;

        PackageData packageData = DataContainer<Root>.Data.packageData[_packageNum];

        // Names not listed here leave the header sprite unchanged.
        switch (packageData.display)
        {
            case "Aries":
            case "Virgo":
                titleImage.spriteName = "img_packagebar_green";
                break;

            case "Taurus":
            case "Libra":
                titleImage.spriteName = "img_packagebar_blue";
                break;

            case "Gemini":
            case "Scorpio":
                titleImage.spriteName = "img_packagebar_pink";
                break;

            case "Cancer":
                titleImage.spriteName = "img_packagebar_orange";
                break;

            case "Leo":
                titleImage.spriteName = "img_packagebar_purple";
                break;
        }

        titleText.text = packageData.display;
        // The icon name is derived from the display name. Example: "Aries" gives "icn_aries".
        packageImage.spriteName = "icn_" + packageData.display.ToLower();
        // Shows earned over total stars, for example "12 / 60".
        starCount.text = packageData.EarnedStarCount + " / " + packageData.TotalStarCount;
        lockObjs.SetActive(!packageData.record.isOpened);
        // The collider follows the same opened flag as the lock overlay.
        GetComponent<BoxCollider>().enabled = packageData.record.isOpened;
    }

    private void Select()
    {
        BMSoundHelper.Play("UIclick");
        // Uses the package number stored by Set, so Set must run first.
        Scene.ChangeTo("LevelScene", packageNum);
    }
}
