/*
 * Lays icons out evenly on a circle inside iconsPanel and tracks their PrefabIconImage components.
 * InstantiateIcons must run first, since HasNotVisibleIcon, ShowNotVisibleIcon, ShowHint and
 * HideHint iterate the list it creates. Icons start fully transparent in their assigned color;
 * ColliderLine raises their alpha on contact.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconsPanel : MonoBehaviour {

    public GameObject iconsPanel;
    private List<PrefabIconImage> iconObjects = null;
    private List<int> angleList = null;
    public Color color;
    PrefabIconImage b1Script;
    public int mImgsCount;

    ArrayList listOfAnimsTransform = new ArrayList();

    // Start is called before the first frame update
    void Start() {
        Debug.Log("iconsPanel1: " + iconsPanel.activeSelf);
        Debug.Log("iconsPanel1: " + Screen.height);
        Debug.Log("iconsPanel1: " + Screen.width);
        Debug.Log("iconsPanel1: " + gameObject.GetComponent<RectTransform>().rect.height);
    }

    public void InstantiateIcons(List<IconEntity> iconList, float radialSize) {

        // Radius and icon edge scale with radialSize; e.g. 560 gives radius 200 and 140-unit
        // icons.
        var r = radialSize / 2.8f;
        var size = radialSize / 4f;
        // Each call replaces the tracked lists; earlier icons are not destroyed here.
        iconObjects = new List<PrefabIconImage>();
        angleList = new List<int>();

        double x = 0;
        double y = 0;

        for (int i = 0; i < iconList.Count; i++) {

            int iconType = iconList[i].iconType;
            int colorIndex = iconList[i].color;

            // Icon i sits at i*360/count degrees, converted to radians; e.g. 4 icons with r 200
            // land at (200,0), (0,200), (-200,0) and (0,-200).
            x = Math.Cos(i * (360.0 / iconList.Count) * (Math.PI/180)) * r;
            y = Math.Sin(i * (360.0 / iconList.Count) * (Math.PI/180)) * r;

            // The prefab must exist at prefabs/IconImagePrefab under a Resources folder.
            GameObject icon = (GameObject)Instantiate(Resources.Load("prefabs/IconImagePrefab"));
            icon.GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
            icon.transform.SetParent(iconsPanel.transform, false);
            icon.transform.localPosition = new Vector2((float)x, (float)y);
            // iconType indexes the sprite array and colorIndex the hex color list, so both must be
            // within those lists' ranges.
            icon.GetComponent<Image>().sprite = ResourceController.Instance.GetSprites()[iconType];
            color = ColorHelper.HexToColor(ResourceController.Instance.GetIconColorList()[colorIndex]);
            color.a = 0f;
            icon.GetComponent<Image>().color = color;
            icon.GetComponent<PrefabIconImage>().Init(iconList[i]);
            icon.GetComponent<PrefabIconImage>().SetImageColor(color);
            iconObjects.Add(icon.GetComponent<PrefabIconImage>());
            icon.name = "iconPrefab" + iconType;
            angleList.Add(i * 72 + 10);
        }
    }

    /// <summary>
    /// Cross product of p1-p3 and p2-p3; its sign tells on which side of the line through p2 and p3
    /// the point p1 lies.
    /// </summary>
    float sign(Vector2 p1, Vector2 p2, Vector2 p3) {
        return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
    }

    bool PointInTriangle(Vector2 pt, Vector2 v1, Vector2 v2, Vector2 v3) {
        bool b1, b2, b3;

        b1 = sign(pt, v1, v2) < 0.0f;
        b2 = sign(pt, v2, v3) < 0.0f;
        b3 = sign(pt, v3, v1) < 0.0f;

        // Inside when all three edge tests agree; a point exactly on an edge gives 0, counted as
        // not negative.
        return ((b1 == b2) && (b2 == b3));
    }


    private void OnCollisionEnter2D(Collision2D collision) {
        Debug.Log("Collision2D");
    }

    private void OnTriggerEnter2D(Collider2D other) {
        Debug.Log("OnTriggerEnter2D");
    }

    public bool HasNotVisibleIcon() {
        var hasNotVisibleIcon = false;
        // True when at least one icon is not chosen; false for an empty list.
        for (int i = 0; i < iconObjects.Count; i++) {
            PrefabIconImage prefab = iconObjects[i];
            if (!prefab.IsChosen()) {
                hasNotVisibleIcon = true;
            }
        }
        return hasNotVisibleIcon;
    }

    public void ShowNotVisibleIcon() {
        var notVisibleList = new List<PrefabIconImage>();
        for (int i = 0; i < iconObjects.Count; i++)
        {
            PrefabIconImage prefab = iconObjects[i];
            if (!prefab.IsChosen())
            {
                notVisibleList.Add(prefab);
            }
        }

        if (notVisibleList.Count == 0)
        {
            return;
        }

        // Integer Random.Range excludes the upper bound, so the index stays within the list.
        var randomIndex = UnityEngine.Random.Range(0, notVisibleList.Count);
        notVisibleList[randomIndex].VisualizeClick(true);
    }

    public void ShowHint() {
        for (int i = 0; i < iconObjects.Count; i++) {
            iconObjects[i].ShowHint();
        }
    }

    public void HideHint() {
        for (int i = 0; i < iconObjects.Count; i++) {
            iconObjects[i].HideHint();
        }
    }
}
