/*
 * Describes one equipment item and derives its grade-adjusted stats. Each stat has a snake_case
 * setter and a camelCase accessor sharing one backing field, so either name writes it. The four
 * FromGrade methods start from the stored base value and return it unchanged for grade 1 or below.
 * For higher grades they add an entry from the gradeMod tables in the SystemConfig singleton,
 * indexed directly by grade, then clamp slots to a maximum and equip level to a minimum.
 */
using UnityEngine;

public class BaseSystemEquipment{
	private string _itemID;
	private string _name;
	private string _description;
	private string _category;
	private string _bgID;
	private int _maxGrade;
	private int _durability;
	private int _numSlots;
	private int _equipLvl;
	private int _buyPrice;
	private int _sellPrice;
	private bool _premium;
	private bool _ext3DModel;
	private BaseStats _stats;
	private SkillData _skill;

	public SkillData skill{
		get{ return _skill; }
		set{ _skill = value; }
	}

	public string item_id{
		set{ _itemID = value; }
	}
	public string itemID{
		set{ _itemID = value; }
		get{ return _itemID; }
	}
	public string name{
		set{ _name = value; }
		get{ return _name; }
	}
	public string description{
		set{ _description = value; }
		get{ return _description; }
	}
	public string category{
		set{ _category = value; }
		get{ return _category; }
	}
	public string bg_id{
		set{ _bgID = value; }
	}
	public string bgID{
		set{ _bgID = value; }
		get{ return _bgID; }
	}
	public int max_grade{
		set{ _maxGrade = value; }
	}
	public int maxGrade{
		set{ _maxGrade = value; }
		get{ return _maxGrade; }
	}
	public int durability{
		set{ _durability = value; }
		get{ return _durability; }
	}
	public int num_slots{
		set{ _numSlots = value; }
	}
	public int numSlots{
		set{ _numSlots = value; }
		get{ return _numSlots; }
	}
	public int equip_lvl{
		set{ _equipLvl = value; }
	}
	public int equipLvl{
		set{ _equipLvl = value; }
		get{ return _equipLvl; }
	}
	public int buy_price{
		set{ _buyPrice = value; }
	}
	public int buyPrice{
		set{ _buyPrice = value; }
		get{ return _buyPrice; }
	}
	public int sell_price{
		set{ _sellPrice = value; }
	}
	public int sellPrice{
		set{ _sellPrice = value; }
		get{ return _sellPrice; }
	}
	public bool premium{
		set{ _premium = value; }
		get{ return _premium; }
	}
	public bool ext_3dmodel{
		set{ _ext3DModel = value; }
	}
	public bool ext3DModel{
		set{ _ext3DModel = value; }
		get{ return _ext3DModel; }
	}
	public BaseStats stats{
		set{ _stats = value; }
		get{ return _stats; }
	}

	public class SkillData{
		public string code;
		public int level;
	}

	/// <summary>
	/// The mod table is read at index grade, so it must hold more than grade entries; indices 0 and
	/// 1 are never read here.
	/// </summary>
	public int getDurabilityFromGrade(int grade){
		int newDurability = durability;

		if(grade > 1){
			var gradeMod = SystemConfig.GetInstance().config.confEquipments.gradeMod;
			newDurability += gradeMod.durability[grade];
		}
		return newDurability;
	}

	/// <summary>
	/// The mod is a fraction of the base price, rounded up before it is added. Example: a base of
	/// 10 with a mod of 0.15 gives 10 + ceil(1.5) = 12.
	/// </summary>
	public int getSellPriceFromGrade(int grade){
		int newSellPrice = sellPrice;

		if(grade > 1){
			var gradeMod = SystemConfig.GetInstance().config.confEquipments.gradeMod;
			newSellPrice += Mathf.CeilToInt((float)gradeMod.sellPrice[grade] * newSellPrice);
		}
		return newSellPrice;
	}

	public int getNumSlotsFromGrade(int grade){
		int newNumSlots = numSlots;

		if(grade > 1){
			var confEquipments = SystemConfig.GetInstance().config.confEquipments;
			var gradeMod = confEquipments.gradeMod;
			newNumSlots += gradeMod.numSlots[grade];
			// The cap applies only to upgraded grades, so a base slot count above fuseMaxSlot is
			// returned as is at grade 1.
			if(newNumSlots > confEquipments.fuseMaxSlot)
				newNumSlots = confEquipments.fuseMaxSlot;
		}
		return newNumSlots;
	}

	public int getEquipLevelFromGrade(int grade){
		int newEquipLvl = equipLvl;

		if(grade > 1){
			var confEquipments = SystemConfig.GetInstance().config.confEquipments;
			var gradeMod = confEquipments.gradeMod;
			newEquipLvl += gradeMod.equipLvl[grade];
			// The floor lets a negative mod lower the requirement without going under minEquipLvl.
			// Example: base 10, mod -15 and minimum 1 give -5, which is raised to 1.
			if(newEquipLvl < confEquipments.minEquipLvl)
				newEquipLvl = confEquipments.minEquipLvl;
		}
		return newEquipLvl;
	}
}
