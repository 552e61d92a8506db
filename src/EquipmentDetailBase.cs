/*
 * Holds one equipment item, flattened into a shared EquipmentData record, for the UI components
 * that display it. Each setEquipment overload builds a fresh record from one source: a user-owned
 * item, a catalog (system) entry at a chosen grade, or an item currently equipped. It tags the
 * record with equipmentType and fills gaps by looking up the itemID in the SystemEquipment
 * catalog. Derived views read the protected equipment field when they redraw, so a setter must run
 * before any refresh or getGradeColor call.
 */
using UnityEngine;

public class EquipmentDetailBase : MonoBehaviour {
	/// <summary>
	/// Common shape for all three sources; fields a source does not supply keep their defaults,
	/// e.g. uidx stays null for catalog and equipped items.
	/// </summary>
	public class EquipmentData {
		public int equipmentType;
		public string itemID;
		public string name;
		public int grade;
		public int equipLvl;
		public int numSlots;
		public int numUsedSlot;
		public string bgID;
		public int durability;
		public BaseStats totalStats;
		public bool premium;
		public bool isEquipped;
		public BaseSystemEquipment.SkillData skill;

		//specific only user equipment
		public string uidx;
		public int maxDurr;

		//specific only system equipment
		public string category;
		public int buyPrice;
	} //class

	/// <summary>
	/// Values stored in EquipmentData.equipmentType to record which overload built the record.
	/// </summary>
	public const int EQUIPMENT_USER = 0;
	public const int EQUIPMENT_EQUIPPED = 1;
	public const int EQUIPMENT_SYSTEM = 2;

	//attribute 
	protected EquipmentData equipment = null;

	virtual public void setEquipmentNull() {
		equipment = null;
	} // setEquipment

	/// <summary>
	/// Passes isEquipped as false; because the two-argument overload is virtual, a subclass
	/// override of it also runs for this call.
	/// </summary>
	virtual public void setEquipment(BaseUserSelf.UserEquipment eqp) {
		this.setEquipment(eqp, false);
	} // setEquipment

	virtual public void setEquipment(BaseUserSelf.UserEquipment eqp, bool isEquipped) {
		// Get Stat from equipment ID
        BaseSystemEquipment baseSystemEquipment = SystemEquipment.GetInstance().getEquipmentById(eqp.itemID);

		equipment = new EquipmentData();

		equipment.equipmentType = EQUIPMENT_USER;
		equipment.itemID = eqp.itemID;
		equipment.name = eqp.name;
		equipment.grade = eqp.grade;
		equipment.equipLvl = eqp.equipLvl;
		equipment.numSlots = eqp.numSlots;
		equipment.numUsedSlot = eqp.numUsedSlot;
		equipment.totalStats = eqp.totalStats;
		// The user record supplies name, grade and stats, but the background and premium flag come
		// from the catalog entry with the same itemID.
		equipment.bgID = baseSystemEquipment.bgID;
		equipment.premium = baseSystemEquipment.premium;
		equipment.isEquipped = isEquipped;
		equipment.uidx = eqp.uidx;
		equipment.durability = eqp.durability;
		equipment.maxDurr = eqp.maxDurr;
		equipment.skill = eqp.skill;
	} // setEquipment

	/// <summary>
	/// Builds a preview of a catalog item at the requested grade rather than a concrete owned copy.
	/// </summary>
	virtual public void setEquipment(BaseSystemEquipment sysEquipment , int grade) {
		equipment = new EquipmentData();

		equipment.equipmentType = EQUIPMENT_SYSTEM;
		equipment.itemID = sysEquipment.itemID;
		equipment.name = sysEquipment.name;
		equipment.grade = grade;
		// Level and slot count depend on grade, so both are derived from the catalog entry instead
		// of being stored on it.
		equipment.equipLvl = sysEquipment.getEquipLevelFromGrade(grade);
		equipment.numSlots = sysEquipment.getNumSlotsFromGrade(grade);
		equipment.numUsedSlot = 0;
		equipment.totalStats = sysEquipment.stats;
        equipment.durability = sysEquipment.durability;
        // A catalog item is shown at full durability, so the maximum is set equal to the current
        // value.
        equipment.maxDurr = sysEquipment.durability;
		equipment.bgID = sysEquipment.bgID;
		equipment.premium = sysEquipment.premium;
		equipment.isEquipped = false;
		equipment.category = sysEquipment.category;
		equipment.buyPrice = sysEquipment.buyPrice;
		equipment.skill = sysEquipment.skill;
	} // setEquipment

	// For Equipped Equipment
	virtual public void setEquipment(BaseUser.UserEquipEquipment equipEquipment) {
		// Get Stat from equipment ID
		BaseSystemEquipment baseSystemEquipment = SystemEquipment.GetInstance().getEquipmentById(equipEquipment.itemID);

		equipment = new EquipmentData();

		equipment.equipmentType = EQUIPMENT_EQUIPPED;
		equipment.itemID = equipEquipment.itemID;

		// Name, level and slot count come from the catalog, while used slots and total stats come
		// from the equipped record.
		equipment.name = baseSystemEquipment.name;
		equipment.grade = equipEquipment.grade;
		equipment.equipLvl = baseSystemEquipment.getEquipLevelFromGrade (equipEquipment.grade);
		equipment.numSlots = baseSystemEquipment.getNumSlotsFromGrade (equipEquipment.grade);
		equipment.numUsedSlot = equipEquipment.numUsedSlot;

		equipment.totalStats = equipEquipment.totalStats;
		equipment.bgID = baseSystemEquipment.bgID;
		equipment.premium = baseSystemEquipment.premium;
		// uidx, category and buyPrice are left at their defaults for equipped items.
		equipment.isEquipped = true;

		equipment.skill = baseSystemEquipment.skill;
	}

    /// <summary>
    /// Keeps the caller's record itself rather than building a new one, so later changes to that
    /// object show up on the next redraw.
    /// </summary>
    virtual public void setEquipment(EquipmentData eqp) {
        equipment = eqp;
    }

	/// <summary>
	/// Reads equipment.grade, so a record must be set first.
	/// </summary>
	public Color getGradeColor(bool isShadow){
		return UtilColor.GetEquipmentGradeColor(equipment.grade, isShadow);
	}

} // class
