/*
 * Builds a screen footer from prefab lists. Extra content and currency displays are instantiated
 * once, anchored between the footer's sides, its bottom and blockAnchor, and kept in lists that
 * callers fetch by index. Of the listed currency displays, at most one is active at a time; it is
 * tracked in currentCurrency and refreshed through its updateData. Every public getter runs
 * initialize first, so callers that reach the footer before its Awake still find the lists built.
 * The rest toggles the back and next buttons, their labels and the click handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralFooter : MonoBehaviour {
	public List<GameObject> addedContent;
	public List<GameObject> addedCurrency;
	public Transform  addedContainer;
	public Transform blockAnchor; // use for anchoring to table's height
	public GameObject backObject;
	public GameObject nextObject;
	public GameObject actionLayout1;
	public GameObject actionLayout2;
	public UILabel actionLabelLayout1;
	public UILabel actionLabel1Layout2;
	public UILabel actionLabel2Layout2;
	public bool enableLeftButton = true;
	public FeatureLock nextLock;

	private List<GameObject> contentList;
	private List<FooterCurrency> currencyList;
	private FooterCurrency currentCurrency;
	/// <summary>
	/// Guards initialize so instances are created only once, even though both Awake and the getters
	/// may call it.
	/// </summary>
	private bool isInit = false;
	private int shownCurrency = 0;

	void Awake(){
		initialize();
	}

	/// <summary>
	/// A focused currency is not placed under addedContainer, so it is switched on and off here
	/// together with the footer, and only after initialization.
	/// </summary>
	void OnEnable(){
		// enable focused currency display
		if(isInit && currentCurrency != null && currentCurrency.focusCurrency){
			currentCurrency.gameObject.SetActive(true);
		}
	}

	void OnDisable(){
		// disable focused currency display
		if(isInit && currentCurrency != null && currentCurrency.focusCurrency){
			currentCurrency.gameObject.SetActive(false);
		}
	}
	
	private void initialize(){
		if(!isInit){
			isInit = true;
			// backObject must be assigned whenever enableLeftButton is false.
			if(!enableLeftButton) backObject.SetActive(false);
			// Content
			contentList = new List<GameObject>();
			currencyList = new List<FooterCurrency>();

			// Child in Footer
			GameObject prefab;
			GameObject temp;
			foreach(GameObject input in addedContent){
				prefab = input;
				temp = UtilGeneral.ShowPrefab(prefab, addedContainer);
				anchorAdditionalContent(temp);
				contentList.Add(temp);
			}
			// Currency
			foreach(GameObject input in addedCurrency){
				prefab = input;
				// Decided from the prefab's own FooterCurrency, so every currency prefab needs
				// that component.
				if(input.GetComponent<FooterCurrency>().focusCurrency){
					// Focused currencies use the one-argument overload instead of addedContainer,
					// and their widget sits one level deeper, at Currency/Container.
					temp = UtilGeneral.ShowPrefab(prefab);
					anchorFocusCurrency(temp);
				} else {
					temp = UtilGeneral.ShowPrefab(prefab, addedContainer);
					anchorAdditionalContent(temp);
				}
				// All currencies start hidden; showCurrency decides which one appears.
				temp.SetActive(false);
				currencyList.Add(temp.GetComponent<FooterCurrency>());
			}
			// Shows the first currency if any were added; with an empty list nothing is shown.
			showCurrency(0);
		}
	}

	private void anchorAdditionalContent(GameObject content){
		UIWidget widget = content.transform.Find("Container").GetComponent<UIWidget>();
		setAnchor(widget);
	}

	private void anchorFocusCurrency(GameObject content){
		UIWidget widget = content.transform.Find("Currency").Find("Container").GetComponent<UIWidget>();
		setAnchor(widget);
	}

	/// <summary>
	/// Anchors use relative values of 0 or 1 and no pixel offset. Left and right go to the footer's
	/// edges, bottom to its bottom and top to blockAnchor, so the widget fills the space between
	/// them. ResetAnchors and then UpdateAnchors apply the new targets at once.
	/// </summary>
	private void setAnchor(UIWidget widget){
		widget.leftAnchor.Set(this.transform, 0.0f, 0.0f);
		widget.rightAnchor.Set(this.transform, 1.0f, 0.0f);
		widget.bottomAnchor.Set(this.transform, 0.0f, 0.0f);
		widget.topAnchor.Set(blockAnchor, 0.0f, 0.0f);
		widget.ResetAnchors();
		widget.UpdateAnchors();
	}

	public void setActionEvent(EventDelegate.Callback action){
		// EventDelegate.Set replaces earlier handlers, so only the last action given runs.
		EventDelegate.Set(nextObject.GetComponent<UIButton>().onClick,action);
	}

	// if content needed
	public GameObject getFooterContent(int index){
		if(!isInit) initialize();
		return contentList[index];
	}

	public T getFooterContent<T>(int index) where T : Component {
		if(!isInit) initialize();
		return contentList[index].GetComponent<T>();
	}

	// if currency need updating
	public FooterCurrency getFooterCurrency(int index){
		if(!isInit) initialize();
		return currencyList[index];
	}

	// choose which to show
	public void showCurrency(int index){
		if(!isInit) initialize();
		// An index past the end changes nothing, not even a refresh. The index already shown skips
		// the swap and only refreshes the data.
		if(currencyList.Count > index){
			if(currentCurrency != currencyList[index]){
				if(currentCurrency != null){
					currentCurrency.gameObject.SetActive(false);
				}
				currentCurrency = currencyList[index];
				currentCurrency.gameObject.SetActive(true);
			}
			currentCurrency.updateData();
		}
	}

	/// <summary>
	/// After this, updateFooter does nothing until showCurrency picks a display again.
	/// </summary>
	public void hideCurrency(){
		if(currentCurrency != null){
			currentCurrency.gameObject.SetActive(false);
			currentCurrency = null;
		}
	}

	public void updateFooter(){
		if(currentCurrency != null){
			currentCurrency.updateData();
		}
	}

	public void showActionLocalize(string actionNameUp, string actionNameDown){
		if(string.IsNullOrEmpty(actionNameDown)){
			showAction(Localization.Get(actionNameUp),string.Empty);
		} else {
			showAction(Localization.Get(actionNameUp),Localization.Get(actionNameDown));
		}
	}

	public void showAction(string actionNameUp, string actionNameDown){
		// An empty second name selects the single-label layout; otherwise both labels of the
		// second layout are filled. Either way the next button is shown.
		if(string.IsNullOrEmpty(actionNameDown)){
			actionLayout1.SetActive(true);
			actionLayout2.SetActive(false);
			actionLabelLayout1.text = actionNameUp;
			nextObject.SetActive(true);
		} else {
			actionLayout1.SetActive(false);
			actionLayout2.SetActive(true);
			actionLabel1Layout2.text = actionNameUp;
			actionLabel2Layout2.text = actionNameDown;
			nextObject.SetActive(true);
		}
	}

	public void showAction(){
		nextObject.SetActive(true);
	}

	public void hideAction(){
		nextObject.SetActive (false);
	}
	/// <summary>
	/// Both disabling and enabling toggle clicks and set the colour through UpdateColor, so
	/// nextObject must carry both UIButton and UIButtonMulti.
	/// </summary>
	public void disableAction(){
		UIButton activeButton = nextObject.GetComponent<UIButton>();
		UIButtonMulti multiButton = nextObject.GetComponent<UIButtonMulti>();
		activeButton.isEnabled = false;
		multiButton.UpdateColor(false,true);
	}
	public void enableAction(){
		UIButton activeButton = nextObject.GetComponent<UIButton>();
		UIButtonMulti multiButton = nextObject.GetComponent<UIButtonMulti>();
		activeButton.isEnabled = true;
		multiButton.UpdateColor(true,true);
	}
	public void disableBack(){
		UIButton activeButton = backObject.GetComponent<UIButton>();
		UIButtonMulti multiButton = backObject.GetComponent<UIButtonMulti>();
		activeButton.isEnabled = false;
		multiButton.UpdateColor(false,true);
	}
	public void enableBack(){
		UIButton activeButton = backObject.GetComponent<UIButton>();
		UIButtonMulti multiButton = backObject.GetComponent<UIButtonMulti>();
		activeButton.isEnabled = true;
		multiButton.UpdateColor(true,true);
	}
}
