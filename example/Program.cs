// The start: does the scene's part and no more. It creates src/'s behaviours on GameObjects,
// wires their public fields as the scene would, registers the icon prefab and runs three seconds of frames.
using System;
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

// Each Text or Image the scripts use sits on the same GameObject and is put into the public field
// here by hand, since nothing fills those fields from a scene.
var toast = Add<Toast>("Toast", typeof(Text));
toast.notificationMessage = toast.GetComponent<Text>();
// The toast starts hidden: its Awake and OnEnable already ran when it was added, SetActive(false)
// runs OnDisable, and frames skip it until it is shown again.
toast.gameObject.SetActive(false);
var screenController = Add<ScreenController>("ScreenController");
screenController.screens = new BaseScreen[] { Add<BaseScreen>("MenuScreen") };
screenController.toast = toast;
Add<GameScreenEvents>("GameScreenEvents");
var choosedPool = Add<ChoosedPool>("ChoosedPool", typeof(Text));
choosedPool.text = choosedPool.GetComponent<Text>();
var fps = Add<FPS>("FPS", typeof(Text));
fps.fpsText = fps.GetComponent<Text>();
// ResourceController's Awake ran inside Add, so Instance already points at it when the sprite list
// is set.
Add<ResourceController>("ResourceController").sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
var background = Add<BackGroundController>("Background", typeof(Image), typeof(UIGradient));
background.backgroundImage = background.GetComponent<Image>();
background.uiGradient = background.GetComponent<UIGradient>();
var iconsPanel = Add<IconsPanel>("IconsPanel", typeof(RectTransform));
iconsPanel.iconsPanel = iconsPanel.gameObject;
Add<AnimRotate>("RotatingLine", typeof(RectTransform), typeof(ColliderLine), typeof(BoxCollider2D));
Add<QuadrImageColliderLine>("PanelLine", typeof(RectTransform));
Add<CompletePurchaser>("CompletePurchaser");
Add<GameLogic>("GameLogic");
// The key must match the path later passed to Resources.Load, which gives null for any path never
// added.
Resources.Add("prefabs/IconImagePrefab",
    new GameObject("IconImagePrefab", typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(PrefabIconImage)));
// Three seconds at 60 frames per second is 180 calls of Player.Frame, each with a deltaTime of
// 1/60.
Player.Run(3);

// T comes first after the Transform, so GetComponent<T> finds it, and each behaviour gets Awake
// and OnEnable as the constructor adds it.
static T Add<T>(string name, params Type[] components) where T : Component
{
    return new GameObject(name, [typeof(T), .. components]).GetComponent<T>();
}
