/*
 * Drives the equipment list screen. It takes the user's items of the chosen category, keeps the
 * equipped ones at the front while sorting the rest, and shows them four per row through a
 * recycled pool of row objects that UtilScrollViewCustom fills via releaseContent and fillContent.
 * refresh runs adjustEquip, adjustSellEquip, adjustSelected and adjustScroll in that order. Later
 * steps read the userEquip and scrollControl that adjustEquip builds, and adjustSelected can
 * overwrite the submenu and footer state that adjustSellEquip sets. Selection is held as uidx
 * strings, so it survives row recycling, and the first entry is the one acted on.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class EquipmentMenuMain : MonoBehaviour {

	/// <summary>
	/// NUM_COLUMNS turns item counts into row counts. BOUND_SIZE is the number of cells in each
	/// pooled row and the item offset per row in fillContent. Both are 4.
	/// </summary>
	private const int NUM_COLUMNS = 4;
	/// <summary>
	/// Row pitch in pixels: fillContent places row n at y = -135n, and adjustScroll moves 135 per
	/// row.
	/// </summary>
	private const int ITEM_HEIGHT = 135;
	private const int BOUND_SIZE = 4;
	/// <summary>
	/// Cap on sellEquipList, enforced in onEquipClick.
	/// </summary>
	private const int MAX_SELL_EQUIPMENTS = 9;
	/// <summary>
	/// Used only for the container height, where it has the same value as ITEM_HEIGHT.
	/// </summary>
	private const int ITEM_WIDTH = 135;

	public EquipmentScreen screen;
	public UILabel 	totalNameLabel;
	public UILabel  totalAmountLabel;
	public UILabel 	slotNumberLabel;
	public List<UIToggle> 	   categoryToggles;
	public UIToggle			   sellToggle;
	public GameObject		   sellObject;
	public List<EquipmentDetailMedium> sellEquipDetails;
	public UILabel sellAmountLabel;
	public UIScrollView equipScrollView;
	public UILabel sortCategory;
	public GameObject equipContainer;
	public UIButton fuseButton;
	public UIButton repairButton;
	public UIButton detailButton;
	public FeatureLock fuseLock;

	private EquipmentAction action;
	private UserSelf user;
	/// <summary>
	/// Items of the current category as displayed: the equipped ones first (equippedEquipment.Count
	/// of them), then the rest in sort order.
	/// </summary>
	private List<BaseUserSelf.UserEquipment> userEquip;
	private List<BaseUserSelf.UserEquipment> equippedEquipment;
	/// <summary>
	/// Selected items by uidx rather than by cell, so fillContent can restore outlines on recycled
	/// rows.
	/// </summary>
	private List<string> selectedEquipUidx;
	/// <summary>
	/// Items marked for sale in sell mode, in click order; it is cleared whenever sell mode is
	/// toggled.
	/// </summary>
	private List<BaseUserSelf.UserEquipment> sellEquipList;
	private int currCategoryIndex;
	private int currSortIndex;
	private bool isSellMode;

	//Scroll Content
	public List<GameObject> pool;
	/// <summary>
	/// Created on the first adjustEquip and only resized after that.
	/// </summary>
	private UtilScrollViewCustom scrollControl;

	// Use this for initialization
	void Awake(){
		action = EquipmentAction.GetInstance ();
		user = UserSelf.GetInstance ();
		screen.charModel.changeAvatar (user.avatar);

		userEquip 			= new List<BaseUserSelf.UserEquipment>();
		equippedEquipment 	= new List<BaseUserSelf.UserEquipment>();
		selectedEquipUidx 	= new List<string>();
		sellEquipList		= new List<BaseUserSelf.UserEquipment>();

		// The template row starts hidden, as do the clones made from it.
		pool[0].SetActive(false);
		//Set Callback for Equipment Detail medium
		for (int i = 0; i < BOUND_SIZE; i ++)
		{
			// Sets the toggle callback on the template's four cells before any clone is made from
			// it.
			pool[0].transform.Find("Block " + i).GetComponent<EquipmentDetailMedium>().setOnToggle(onToggleChange);
		}
		// Clones the template until the pool holds BOUND_SIZE * 3 + 2 = 14 rows. If the inspector
		// already supplied that many, none are added.
		for (int i = pool.Count; i < BOUND_SIZE * 3 + 2; i ++)
		{
			GameObject obj = GameObject.Instantiate(pool[0]) as GameObject;
			obj.transform.parent = equipContainer.transform;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(false);
			pool.Add(obj);
		}
	}

	void OnEnable(){
		// Rebuilds the whole view on every activation.
		refresh ();
	}

	// Use this for initialization
	void Start () {
		screen.charModel.cycleSetIdle ();
	}

	public void refresh(){
		adjustEquip ();
		adjustSellEquip ();
		adjustSelected ();
		adjustScroll ();
	}

	/// <summary>
	/// Release callback for the scroll control. The row is hidden before its outlines are cleared,
	/// so onToggleChange, which ignores inactive toggles, does not drop those items from the
	/// selection.
	/// </summary>
	private void releaseContent(GameObject content, int index){
		content.name = "Block Reserve";
		content.SetActive (false);
		for (int i = 0; i < BOUND_SIZE; i ++)
		{
			UIToggle toggle = content.transform.Find("Block " + i).Find("Selected Outline").GetComponent<UIToggle>();
			// optionCanBeNone is lifted for the assignment so the toggle can be switched off, then
			// restored.
			toggle.optionCanBeNone = true;
			toggle.value = false;
			toggle.optionCanBeNone = false;
		}
	}

	/// <summary>
	/// Fill callback for row index. Row 2 shows userEquip items 8 to 11; with 10 items, its last
	/// two cells are hidden.
	/// </summary>
	private void fillContent(GameObject content, int index){
		content.name = "Block " + index;
		content.SetActive (true);
		content.transform.localPosition = new Vector3 (0, -ITEM_HEIGHT * index, 0);

		int itemIndex = index * BOUND_SIZE;
		for (int i = 0; i < BOUND_SIZE; i ++)
		{
			if (itemIndex < userEquip.Count)
			{
				EquipmentDetailMedium detail = content.transform.Find("Block " + i).GetComponent<EquipmentDetailMedium>();
				detail.gameObject.SetActive(true);
				detail.setEquipment(userEquip[itemIndex], equippedEquipment.Contains(userEquip[itemIndex]));
				detail.setOnClick(onEquipClick);
				GameObject markIcon = detail.transform.Find("Icon Marked").gameObject;
				// Shows the sale mark for items already in sellEquipList.
				markIcon.SetActive(sellEquipList.Contains(userEquip[itemIndex]));

				UIToggle toggle = detail.transform.Find("Selected Outline").GetComponent<UIToggle>();
				// Restores the outline from selectedEquipUidx, since the cell may last have shown
				// another item.
				if (selectedEquipUidx.Contains(userEquip[itemIndex].uidx)){
					toggle.value = true;
				}else{
					toggle.optionCanBeNone = true;
					toggle.value = false;
					toggle.optionCanBeNone = false;
				}
				detail.refresh ();
				detail.setLevelColor();
			}
			else
			{
				content.transform.Find("Block " + i).gameObject.SetActive(false);
			}
			itemIndex ++;
		}
	}

	private void adjustEquip(){
		adjustEquipList ();
		string category = EquipmentAction.CategoryList[currCategoryIndex];
		string textEquipCategory = Localization.Get ("0701 Main - Total Equip");
		// Capitalizes the first letter of the category key, e.g. "ring" becomes "Ring".
		category = category.Substring(0, 1).ToUpper() + category.Substring(1);
		totalNameLabel.text = string.Format(textEquipCategory, category);
		totalAmountLabel.text = UtilColor.GetInstance().colorEqpCount + UtilTextFormat.FormatNumber(userEquip.Count);
		slotNumberLabel.text = Localization.Get("0000 General - None");
		// Must follow adjustEquipList, because sorting relies on the equipped block sitting at the
		// front.
		adjustSort ();
		//Update Scroll View
		int num = userEquip.Count;
		// Row count: 10 items give ceil(10 / 4) = 3 rows.
		int maxHeight = Mathf.CeilToInt((float)num/NUM_COLUMNS);
		if (scrollControl == null){
			UIPanel scrollPanel = equipScrollView.GetComponent<UIPanel>();
			scrollControl = new UtilScrollViewCustom(scrollPanel, maxHeight, BOUND_SIZE, ITEM_HEIGHT, pool, 
			                                         new UtilScrollViewCustom.ContentFunction(releaseContent),
			                                         new UtilScrollViewCustom.ContentFunction(fillContent));
			scrollControl.adjustView();
			equipScrollView.onDragFinished= scrollControl.adjustView;
		}else{
			scrollControl.adjustContentCount(maxHeight);
		}
		// Container height is 135 per row with a floor of 295, e.g. 3 rows give 405 and 1 row
		// gives 295.
		equipContainer.GetComponent<UIWidget>().height = Mathf.Max(295, ITEM_WIDTH * maxHeight);
		equipScrollView.UpdateScrollbars (true);
		equipScrollView.ResetPosition();

		// Buttons stay off until adjustSelected enables the ones that apply.
		disableAll ();
	}

	/// <summary>
	/// Rebuilds userEquip from user.equipments for the current category only. Null or empty lists
	/// are skipped, and each item goes into equippedEquipment or userEquip depending on whether
	/// action reports it equipped. The equipped ones are then prepended.
	/// </summary>
	private void adjustEquipList(){
		equipScrollView.ResetPosition ();
		int count = 0;

		userEquip.Clear ();
		equippedEquipment.Clear ();
		foreach (KeyValuePair<string, List<BaseUserSelf.UserEquipment>> keyValue in user.equipments) {
			if (keyValue.Value == null || keyValue.Value.Count == 0)
				continue;

			count += keyValue.Value.Count;
			if (EquipmentAction.CategoryList[currCategoryIndex] != keyValue.Key)
				continue;

			foreach(BaseUserSelf.UserEquipment ue in keyValue.Value){
				if(action.isEquipmentEquipped(ue.itemID,ue.uidx)){
					equippedEquipment.Add(ue);
				}else{
					userEquip.Add(ue);
				}
			}
		}
		
		userEquip.InsertRange(0,equippedEquipment);
	}

	/// <summary>
	/// Takes off the leading equipped block, sorts the rest with the comparator for currSortIndex,
	/// and puts the block back, so equipped items stay on top in collection order. An index outside
	/// 0 to 3 leaves the list and label untouched.
	/// </summary>
	private void adjustSort(){
		switch (currSortIndex) {
		case 0:
			sortCategory.text = Localization.Get ("0000 - SORT GRADE");
			userEquip.RemoveRange(0, equippedEquipment.Count);
			userEquip.Sort(SortByGrade);
			userEquip.InsertRange(0, equippedEquipment);
			break;
		case 1:
			sortCategory.text = Localization.Get ("0000 - SORT LEVEL");
			userEquip.RemoveRange(0, equippedEquipment.Count);
			userEquip.Sort (SortByLevel);
			userEquip.InsertRange(0, equippedEquipment);
			break;
		case 2:
			sortCategory.text = Localization.Get ("0000 - SORT SLOT");
			userEquip.RemoveRange(0, equippedEquipment.Count);
			userEquip.Sort (SortBySlot);
			userEquip.InsertRange(0, equippedEquipment);
			break;
		case 3:
			sortCategory.text = Localization.Get ("0000 - SORT NAME");
			userEquip.RemoveRange(0, equippedEquipment.Count);
			userEquip.Sort (SortByName);
			userEquip.InsertRange(0, equippedEquipment);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Turns every action button off, then enables those that apply to the first selected item.
	/// </summary>
	private void adjustSelected(){
		disableAll ();
		int selectCount = selectedEquipUidx.Count;

		// With nothing selected, the footer action is off and no button is enabled.
		if (selectCount == 0) {
			screen.footer.disableAction();
			return;
		}
		//Adjust Buttons.
		if(isSellMode){
			detailButton.isEnabled = true;
			detailButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
		}else{
			BaseUserSelf.UserEquipment ue = getSelectedEquipment();
			if (ue == null) {
				screen.footer.disableAction();
				return;
			}
			bool isEquip = equippedEquipment.Contains(ue);

			// Shows the 1-based list position, e.g. index 0 reads as 1.
			slotNumberLabel.text = string.Format(Localization.Get("0000 General - Number"), getUserEquipIndex(selectedEquipUidx[0]) + 1); 

			// Repair is offered only for damaged items.
			if(ue.durability < ue.maxDurr){
				repairButton.isEnabled = true;
				repairButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
			}

			// Fuse needs the feature unlocked and at least one free slot.
			if(!fuseLock.isLocked && ue.numUsedSlot < ue.numSlots){
				fuseButton.isEnabled = true;
				fuseButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
			}
			
			detailButton.isEnabled = true;
			detailButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);

			SubMenuItem submenu = GetComponent<SubMenuItem>();
			// Equipped items get the remove action, others the equip action.
			if(isEquip){
				submenu.actionCallback = "removeEquipment";
				submenu.actionName = "0701 Main - Action Name Remove";
			}else{
				submenu.actionCallback = "useEquipment";
				submenu.actionName = "0701 Main - Action Name Equip";
			}
			screen.onSubmenuChange(submenu);

			UIButtonToggledExt useToggle =(screen.footer.nextObject.GetComponent<UIButtonToggledExt>());
			// This only switches the toggle on; it is never switched off here.
			if(isEquip && !useToggle.isToggled)
				useToggle.doToggle();
		
			// The action is allowed only when the item's level requirement does not exceed the
			// user's level.
			if(ue.equipLvl <= user.level){
				screen.footer.enableAction();
			}else{
				screen.footer.disableAction();
			}
		}
	}

	/// <summary>
	/// Scrolls so the row holding the selected item is at the top, then lets the scroll control
	/// refill rows for the new position.
	/// </summary>
	private void adjustScroll(){
		BaseUserSelf.UserEquipment ue = getSelectedEquipment ();
		if (ue != null) {
			int index = userEquip.IndexOf(ue);
			if(index != -1){
				// Integer division already floors, e.g. index 9 gives row 2 and a move of 270.
				int line = (int)Mathf.Floor (index / NUM_COLUMNS);
				// Drag effect is off while the view is repositioned and clamped, then restored.
				equipScrollView.dragEffect = UIScrollView.DragEffect.None;
				equipScrollView.ResetPosition();
				equipScrollView.MoveRelative (new Vector3 (0, line * ITEM_HEIGHT, 0));
				// Clamps the view instantly, vertically only, so a row near the end does not
				// scroll past the content.
				equipScrollView.RestrictWithinBounds(true, false, true);
				equipScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
				scrollControl.adjustView();
			}
		}
	}

	/// <summary>
	/// Fills the sale slots in order and blanks the rest, shows the total price, and sets the
	/// footer action for sell or equip mode.
	/// </summary>
	private void adjustSellEquip(){
		int count = sellEquipList.Count;
		for(int i = 0; i < sellEquipDetails.Count; i ++){
			if(i<count){
				sellEquipDetails[i].setEquipment(sellEquipList[i]);
			}else{
				sellEquipDetails[i].setEquipmentNull();
			}
			sellEquipDetails[i].refresh();
		}

		int totalPrice = action.getSellPrice(sellEquipList);
		sellAmountLabel.text = UtilTextFormat.FormatNumber (totalPrice);

		SubMenuItem submenu = GetComponent<SubMenuItem> ();
		UIButton nextButton = screen.footer.nextObject.GetComponent<UIButton>();
		// Sell mode hides the 3D model and offers the sell action only once something is marked.
		if (isSellMode) {
			screen.content3D.SetActive(false);
			sellObject.SetActive (true);
			submenu.actionCallback = "sellEquipments";
			submenu.actionName = "0701 Main - Action Name Sell";
			if(sellEquipList.Count > 0){
				screen.footer.enableAction();
			}else{
				screen.footer.disableAction();
			}
		} else {
			sellObject.SetActive (false);
			submenu.actionCallback = "useEquipment";
			submenu.actionName = "0701 Main - Action Name Equip";
			//Disable prematurely because this unit is inactive, wait until active to unlock
			if (gameObject.activeSelf){
				screen.content3D.SetActive(true);
				screen.charModel.changeEquip(user.equipEquipments);
				screen.charModel.cycleSetIdle ();
			}
		}
		// Footer and submenu are refreshed whichever mode was chosen.
		nextButton.UpdateColor (true);
		screen.onSubmenuChange (submenu);
	}

	private void disableAll(){
		// A locked fuse button is left alone.
		if (!fuseLock.isLocked) {
			fuseButton.isEnabled = false;
			fuseButton.GetComponent<UIButtonMulti> ().UpdateColor (false, true);
		}
		repairButton.isEnabled = false;
		detailButton.isEnabled = false;
		repairButton.GetComponent<UIButtonMulti> ().UpdateColor (false, true);
		detailButton.GetComponent<UIButtonMulti> ().UpdateColor (false, true);
	}

	/// <summary>
	/// Adds or removes the toggled cell's uidx, avoiding duplicates, then re-evaluates the buttons.
	/// </summary>
	public void onToggleChange(){
		UIToggle toggle = UIToggle.current;
		// Ignores toggles on hidden rows, such as those being cleared by releaseContent.
		if (toggle.gameObject.activeInHierarchy) {
			EquipmentDetailMedium detail = toggle.transform.parent.GetComponent<EquipmentDetailMedium> ();
			if (toggle.value) {			//Section when user selects equipment
				if (!selectedEquipUidx.Contains (detail.uidx)) {
					selectedEquipUidx.Add (detail.uidx);
				}
			}else{
				selectedEquipUidx.Remove(detail.uidx);
			}
			adjustSelected ();
		}
	}

	/// <summary>
	/// Clicking always selects the cell's outline.
	/// </summary>
	public void onEquipClick (EquipmentDetailMedium currDetail){
		currDetail.transform.Find ("Selected Outline").GetComponent<UIToggle> ().value = true;
		if(isSellMode){
			int index = getUserEquipIndex(currDetail.uidx);
			BaseUserSelf.UserEquipment ue = userEquip[index];
			bool isEquip = equippedEquipment.Contains(ue);
			// Equipped items can't be marked for sale.
			if(isEquip)
				return;
			GameObject markIcon = currDetail.transform.Find("Icon Marked").gameObject;
			if(sellEquipList.Contains(ue)){
				sellEquipList.Remove(ue);
				markIcon.SetActive(false);
			}else if(sellEquipList.Count < MAX_SELL_EQUIPMENTS){
				sellEquipList.Add(ue);
				markIcon.SetActive(true);
			}
			adjustSellEquip();
		} 
	}

	/// <summary>
	/// Linear search by uidx; returns -1 when the item is not in the current list.
	/// </summary>
	private int getUserEquipIndex(string uidx){
		for(int i = 0; i < userEquip.Count; i ++){
			if(userEquip[i].uidx == uidx){
				return i;
			}
		}
		return -1;
	}

	public void toggleCategory(){
		// Acts only for the toggle that turned on. A category change clears the selection.
		if (UIToggle.current.value) {
			currCategoryIndex = categoryToggles.IndexOf(UIToggle.current);
			selectedEquipUidx.Clear ();
			refresh ();
		}
	}

	/// <summary>
	/// Each comparator orders by its named key first, then by fixed tie-breakers, ending with uidx,
	/// so only items with equal uidx compare equal.
	/// </summary>
	private static int SortByLevel(BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		int compareContent = SortByLevelOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortBySlotOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByGradeOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByNameOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		return SortByUidx (a, b);
	}

	private static int SortByGrade (BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b) {
		int compareContent  = SortByGradeOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortBySlotOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByLevelOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByNameOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		return SortByUidx (a, b);
	}
	
	private static int SortBySlot (BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b) {
		int compareContent = SortBySlotOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByTotalSlotOnly (a,b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByLevelOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByGradeOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByNameOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		return SortByUidx (a, b);
	}

	private static int SortByName (BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		int compareContent = SortByNameOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortBySlotOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByLevelOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		compareContent = SortByGradeOnly (a, b);
		if (compareContent != 0)
			return compareContent;
		
		return SortByUidx (a, b);
	}

	/// <summary>
	/// Grade, used slots, total slots and level compare b to a, giving descending order. Name and
	/// uidx compare a to b, giving ascending order.
	/// </summary>
	private static int SortByGradeOnly(BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return b.grade.CompareTo(a.grade);
	}

	private static int SortBySlotOnly(BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return b.numUsedSlot.CompareTo (a.numUsedSlot);
	}
	
	private static int SortByTotalSlotOnly(BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return b.numSlots.CompareTo (a.numSlots);
	}

	private static int SortByLevelOnly (BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return b.equipLvl.CompareTo (a.equipLvl);
	}

	private static int SortByNameOnly (BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return a.name.CompareTo (b.name);
	}

	private static int SortByUidx(BaseUserSelf.UserEquipment a, BaseUserSelf.UserEquipment b){
		return a.uidx.CompareTo (b.uidx);
	}

	public void toggleSort(){
		// Cycles 0 to 3: grade, level, slot, name, then back to grade.
		currSortIndex ++;
		if (currSortIndex > 3) {
			currSortIndex = 0;
		}
		refresh ();
	}


	public void onToggleSell(){
		// Entering or leaving sell mode drops all marks.
		isSellMode = UIToggle.current.value;
		sellEquipList.Clear ();
		refresh ();
	}

	/// <summary>
	/// Replaces the selection with a single uidx without redrawing; the view catches up on the next
	/// refresh.
	/// </summary>
	public void setSelectedUidx(string uidx){
		resetSelected ();
		if (selectedEquipUidx == null) {
			selectedEquipUidx = new List<string> ();
		}
		selectedEquipUidx.Add (uidx);

	}

	public void resetSelected(){
		if (selectedEquipUidx != null) {
			selectedEquipUidx.Clear ();
		}
	}

	public void resetSell(){
		// Clears sell state and unchecks the sell toggle.
		isSellMode = false;
		sellEquipList.Clear ();
		sellToggle.value = false;
	}

	/// <summary>
	/// Rebuilds the list and buttons without touching sale slots or scroll position.
	/// </summary>
	public void refreshSeleted(){
		adjustEquip ();
		adjustSelected ();
	}

	public void showMenuFuse(){
		BaseUserSelf.UserEquipment ue = getSelectedEquipment ();
		screen.showMenuFuse (ue);
	}

	/// <summary>
	/// Hands the detail menu the whole displayed list and the first selected item's index: 0 when
	/// nothing is selected, -1 if the uidx is not in the list.
	/// </summary>
	public void setDetailEquipment(){
		screen.menuDetail.setUserEquipment (userEquip);
		int index = 0;
		if (selectedEquipUidx != null && selectedEquipUidx.Count > 0) {
			index = getUserEquipIndex(selectedEquipUidx[0]);
		}
		screen.menuDetail.setIndexEquipment (index);
	}

	/// <summary>
	/// Returns null when nothing is selected or the first selected uidx is not in the current list.
	/// </summary>
	public BaseUserSelf.UserEquipment getSelectedEquipment (){
		if (selectedEquipUidx == null || selectedEquipUidx.Count == 0) {
			return null;
		}
		int index = getUserEquipIndex (selectedEquipUidx [0]);
		if (index < 0) {
			return null;
		}
		return userEquip [index];
	}

	public List<BaseUserSelf.UserEquipment> getSellEquipments(){
		return sellEquipList;
	}

	//Callbacks for SubMenuItems
	public void useEquipment(){
		BaseUserSelf.UserEquipment itemEquip = getSelectedEquipment ();
		if (itemEquip == null) {
			return;
		}
		string itemID = itemEquip.itemID;
		string uidx = itemEquip.uidx;
		JObject jsonEquip = action.useEquipment (itemID, uidx);
		// An error value of "#0" is the success case; anything else is logged.
		if ((string)jsonEquip ["error"] == "#0") {
			refresh ();
			screen.charModel.playAnimationChange(itemID);
		} else {
			Debug.LogWarning(jsonEquip["error"]);
		}
	}

	/// <summary>
	/// Unequips by the category of the selected item's itemID.
	/// </summary>
	public void removeEquipment(){
		BaseUserSelf.UserEquipment itemEquip = getSelectedEquipment ();
		string itemID = itemEquip.itemID;
		string category = action.getEquipmentCategory (itemID);
		JObject jsonEquip = action.removeEquipment (category);
		if ((string)jsonEquip ["error"] == "#0") {
			refresh ();
		} else {
			Debug.LogWarning(jsonEquip["error"]);
		}
	}

}
