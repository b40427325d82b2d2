/*
 * Exercises small UI helper components, each placed on new GameObjects whose private fields are
 * set through reflection before one Engine.Step runs their start logic. Input fields have their
 * onValueChanged wired to the component handlers by hand, so assigning text runs the handlers at
 * once. Most facts check the visible result of a handler: interactable flags, colours, label
 * texts, active pages or sorting orders, each after the single call that should change it.
 */
using System.Collections.Generic;
using System.Reflection;
using DoozyUI;
using GarleLin;
using MaterialUI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiJobsTests
{
	public UiJobsTests() { Engine.Reset(); }

	/// <summary>
	/// Creates a fresh GameObject holding one component of type T and returns that component.
	/// </summary>
	static T Add<T>(string name = "go") where T : Component { return new GameObject(name).AddComponent<T>(); }

	static void Set(object o, string field, object v)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, v);
	}

	[Fact]
	public void ClearTextPutsSpaceAtAwakeAndClears()
	{
		// The label stays inactive until textMesh is set, so the Awake that writes a single space
		// finds its target.
		var go = new GameObject("label");
		go.SetActive(false);
		var tmp = go.AddComponent<TextMeshProUGUI>();
		var clear = go.AddComponent<ClearText>();
		Set(clear, "textMesh", tmp);
		go.SetActive(true);
		Assert.Equal(" ", tmp.text);
		clear.Clear();
		Assert.Equal("", tmp.text);
	}

	[Fact]
	public void FormSubmitButtonNeedsExactLengthAndTerms()
	{
		// The length requirement is exact: three characters enable the button only once the terms
		// toggle is on, and a fourth character disables it again.
		var go = new GameObject("form");
		var button = go.AddComponent<Button>();
		var input = go.AddComponent<TMP_InputField>();
		var form = go.AddComponent<FormSubmitButton>();
		Set(form, "button", button);
		Set(form, "characterRequirement", 3);
		Set(form, "needTermsAndCondition", true);
		// evaluateAtStart makes the first step check the empty form and disable the button.
		Set(form, "evaluateAtStart", true);
		input.onValueChanged.AddListener(form.OnInputFieldValueChanged);
		Engine.Step();
		Assert.False(button.interactable);
		input.text = "abc";
		Assert.False(button.interactable);
		form.OnToggleValueChanged(true);
		Assert.True(button.interactable);
		input.text = "abcd";
		Assert.False(button.interactable);
	}

	[Fact]
	public void FormSubmitButtonIgnoresToggleWhenTermsNotNeeded()
	{
		// Without evaluateAtStart or the terms flag, the button stays enabled after the first
		// step; "a" is too short, the toggle change is ignored, and "ab" meets the two-character
		// requirement.
		var form = Add<FormSubmitButton>();
		var button = form.gameObject.AddComponent<Button>();
		Set(form, "button", button);
		Set(form, "characterRequirement", 2);
		Engine.Step();
		Assert.True(button.interactable);
		form.OnInputFieldValueChanged("a");
		Assert.False(button.interactable);
		form.OnToggleValueChanged(false);
		form.OnInputFieldValueChanged("ab");
		Assert.True(button.interactable);
	}

	[Fact]
	public void InputFieldCountShowsCountAndColours()
	{
		// With a limit of 4, an empty field is red, 2 characters show "2/4" in the less-than
		// colour, and 4 characters show "4/4" in the equal colour.
		var go = new GameObject("count");
		var input = go.AddComponent<TMP_InputField>();
		input.characterLimit = 4;
		var label = go.AddComponent<TextMeshProUGUI>();
		var count = go.AddComponent<InputFieldCount>();
		Set(count, "inputField", input);
		Set(count, "textMesh", label);
		Set(count, "zeroColor", Color.red);
		Set(count, "lessThanColor", Color.clear);
		Set(count, "equalColor", Color.black);
		input.onValueChanged.AddListener(count.OnInputFieldValueChanged);
		Engine.Step();
		Assert.Equal(Color.red, label.color);
		input.text = "ab";
		Assert.Equal("2/4", label.text);
		Assert.Equal(Color.clear, label.color);
		input.text = "abcd";
		Assert.Equal("4/4", label.text);
		Assert.Equal(Color.black, label.color);
		// The limit becomes 9, yet the label still reads "0/4", so the count keeps the limit it
		// read earlier.
		input.characterLimit = 9;
		input.text = "";
		Assert.Equal("0/4", label.text);
		Assert.Equal(Color.red, label.color);
	}

	[Fact]
	public void InputFieldHintShownOnlyWhileTextNotEmpty()
	{
		// hideAtStart hides the hint on the first step; afterwards it is visible exactly while the
		// text is not empty.
		var hint = Add<InputFieldHint>("hint");
		Set(hint, "hideAtStart", true);
		var input = Add<TMP_InputField>("input");
		input.onValueChanged.AddListener(hint.OnInputFieldValueChanged);
		Engine.Step();
		Assert.False(hint.gameObject.activeSelf);
		input.text = "a";
		Assert.True(hint.gameObject.activeSelf);
		input.text = "";
		Assert.False(hint.gameObject.activeSelf);
	}

	[Fact]
	public void SettersChangeSiblingWidthAndSortingOrder()
	{
		var parent = new GameObject("panel").transform;
		var last = Add<LastSiblingSetter>("a");
		last.transform.SetParent(parent);
		new GameObject("b").transform.SetParent(parent);
		// "a" is moved after "b", taking index 1.
		last.SetLastSibling();
		Assert.Equal(1, last.transform.GetSiblingIndex());

		var width = Add<PreferredWidthSetter>();
		width.SetPreferredWidth(120);
		Assert.Equal(120f, width.GetComponent<LayoutElement>().preferredWidth);
		// Clearing writes -1, which LayoutElement treats as no preferred width.
		width.ClearPreferredWidth();
		Assert.Equal(-1f, width.GetComponent<LayoutElement>().preferredWidth);

		var order = Add<SortingOrderSetter>();
		Set(order, "sortingOrder", 5);
		var canvas = order.GetComponent<Canvas>();
		// Without an argument the stored sortingOrder 5 is applied; an argument such as 9 wins,
		// and clearing sets 0.
		order.SetSortingOrder();
		Assert.Equal(5, canvas.sortingOrder);
		order.SetSortingOrder(9);
		Assert.Equal(9, canvas.sortingOrder);
		order.ClearSortingOrder();
		Assert.Equal(0, canvas.sortingOrder);
	}

	[Fact]
	public void ToggleFilterSplitsOnAndOff()
	{
		var filter = Add<ToggleFilter>();
		Set(filter, "toggleOnAtStart", true);
		int on = 0, off = 0;
		filter.OnToggleOn = new UnityEvent();
		filter.OnToggleOff = new UnityEvent();
		filter.OnToggleOn.AddListener(() => on++);
		filter.OnToggleOff.AddListener(() => off++);
		// toggleOnAtStart fires OnToggleOn once on the first step; OnToggled(false) then fires
		// OnToggleOff once.
		Engine.Step();
		Assert.Equal((1, 0), (on, off));
		filter.OnToggled(false);
		Assert.Equal((1, 1), (on, off));
	}

	[Fact]
	public void ToggleTextColorColoursOnlyWhenNotTweening()
	{
		var toggle = Add<ToggleTextColor>();
		var label = toggle.gameObject.AddComponent<TextMeshProUGUI>();
		Set(toggle, "textMesh", label);
		Set(toggle, "onColor", Color.red);
		Set(toggle, "offColor", Color.black);
		toggle.Toggle(true);
		Assert.Equal(Color.red, label.color);
		toggle.Toggle(false);
		Assert.Equal(Color.black, label.color);
		// With isTween set, Toggle(true) does not set the colour at once, so the label is still
		// black.
		Set(toggle, "isTween", true);
		toggle.Toggle(true);
		Assert.Equal(Color.black, label.color);
	}

	[Fact]
	public void HyperlinkDispatcherOpensItsUrl()
	{
		var link = Add<HyperlinkDispatcher>();
		Set(link, "url", "https://example.com/terms");
		// OpenUrl must pass the stored url to Application.OpenURL, which this engine records in
		// openedURLs.
		link.OpenUrl();
		Assert.Equal(new[] { "https://example.com/terms" }, Application.openedURLs);
	}

	[Fact]
	public void QuitApplicationQuitsOnPauseOnlyInIapWindow()
	{
		var quit = Add<QuitApplication>();
		// A pause outside the IAP window does not quit; after IAPWindow(true), even a pause event
		// carrying false quits the application.
		Engine.SendToAll("OnApplicationPause", true);
		Assert.False(Application.quitCalled);
		quit.IAPWindow(true);
		Engine.SendToAll("OnApplicationPause", false);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void DragCorrecterScalesThresholdWithDpi()
	{
		Screen.dpi = 440;
		var go = new GameObject("EventSystem");
		var events = go.AddComponent<EventSystem>();
		go.AddComponent<DragCorrecter>();
		// This DragCorrecter has no EventSystem beside it and must get through the step without an
		// error.
		Add<DragCorrecter>("no event system");
		Engine.Step();
		// At 440 dpi the drag threshold on the event system must become 12 pixels.
		Assert.Equal(12, events.pixelDragThreshold);
	}

	[Fact]
	public void EasyTouchAdapterTurnsMultiTouchOff()
	{
		Input.multiTouchEnabled = true;
		Add<EasyTouchAdapter>();
		Engine.Step();
		Assert.False(Input.multiTouchEnabled);
	}

	[Fact]
	public void SpriteSorterOrdersByHeightEachUpdate()
	{
		// The sorting order is set every update from the height: y 1.25 gives -12, y -2 gives 20.
		var sorter = Add<SpriteSorter>();
		var sprite = sorter.gameObject.AddComponent<SpriteRenderer>();
		sorter.transform.position = new Vector3(0, 1.25f, 0);
		Engine.Step();
		Assert.Equal(-12, sprite.sortingOrder);
		sorter.transform.position = new Vector3(0, -2f, 0);
		Engine.Step();
		Assert.Equal(20, sprite.sortingOrder);
	}

	[Fact]
	public void TabPageSwitcherShowsStoredOrGivenPage()
	{
		var view = Add<TabView>("tabs");
		for (int i = 0; i < 3; i++) view.pages.Add(new GameObject("page" + i));
		var switcher = Add<TabPageSwitcher>();
		Set(switcher, "tabView", view);
		Set(switcher, "pageId", 2);
		// Switch without an argument shows the stored page 2; Switch(0) shows page 0; each call
		// leaves only one page active.
		switcher.Switch();
		Assert.Equal(new[] { false, false, true }, view.pages.ConvertAll(p => p.activeSelf));
		switcher.Switch(0);
		Assert.Equal(new[] { true, false, false }, view.pages.ConvertAll(p => p.activeSelf));
	}

	[Fact]
	public void ListCascadeInShowsElementsInTurnThenCompletes()
	{
		var root = new GameObject("list");
		var cascade = root.AddComponent<ListCascadeInMotion>();
		var items = new List<UIElement>();
		for (int i = 0; i < 3; i++) {
			var item = Add<UIElement>("item" + i);
			item.transform.SetParent(root.transform);
			item.inAnimationDuration = 0.5f;
			items.Add(item);
		}
		var elements = new List<GameObject>();
		Set(cascade, "elements", elements);
		Set(cascade, "target", root);
		int done = 0;
		cascade.OnCascadeComplete = new UnityEvent();
		cascade.OnCascadeComplete.AddListener(() => done++);
		// An empty list completes at once, firing OnCascadeComplete a single time.
		cascade.CascadeIn(new List<GameObject>());
		Assert.Equal(1, done);

		// Populate fills elements with the target itself followed by its children in order.
		cascade.Populate();
		Assert.Equal(new[] { root, items[0].gameObject, items[1].gameObject, items[2].gameObject }, elements);
		// Each element takes its 0.5 s in-animation before the next starts, so items show at 0,
		// 0.5 and 1.0 s, and completion fires only once the last animation ends, between 1.3 and
		// 1.8 s.
		cascade.CascadeIn();
		Engine.Run(0.3f);
		Assert.Equal(new[] { true, false, false }, items.ConvertAll(e => e.isVisible));
		Engine.Run(0.5f);
		Assert.Equal(new[] { true, true, false }, items.ConvertAll(e => e.isVisible));
		Engine.Run(0.5f);
		Assert.True(items[2].isVisible);
		Assert.Equal(1, done);
		Engine.Run(0.5f);
		Assert.Equal(2, done);
		items.ForEach(e => e.isVisible = false);
		// With an explicit list, only those two items are shown, then the cascade completes a
		// third time.
		cascade.CascadeIn(new List<GameObject> { items[0].gameObject, items[1].gameObject });
		Engine.Run(1.5f);
		Assert.Equal(new[] { true, true, false }, items.ConvertAll(e => e.isVisible));
		Assert.Equal(3, done);
	}
}
