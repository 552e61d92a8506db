/*
 * Shows the club roster with shirt numbers and lets the local user edit their own shirt name and
 * number. Both are previewed on a 3D mannequin and a jersey icon. Awake sets up the input
 * validators and attaches the shirt name and number meshes; the first OnEnable dresses the model
 * and loads the user's current shirt data, and refresh then rebuilds the list and the shirt
 * textures. Validators set change flags that Update turns into commits once a field loses focus;
 * each commit checks the value, updates the footer info and save action, and regenerates textures.
 * setShirtNumberSelf sends the pending pair to ClubAction and reloads from user data on success.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClubMenuNumber : MonoBehaviour
{
    /// <summary>
    /// Vertical spacing in UI units between roster rows; a row cloned at index 3 sits at y = -225.
    /// </summary>
    private const int ITEM_HEIGHT = 75;

    public ClubScreen screen;
    public MannequinModel modelPlayer;
    public GameObject extendBlock;
    public Transform itemContainer;
    public List<ClubItemNumber> itemList;
    public UILabel sortLabel;
    public UIButton profileButton;
    public UILabel nameLabel;
    public UILabel numberLabel;
    public UIInput nameInput;
    public UIInput numberInput;
    public ClubItemJersey shirtIconJersey;
    public UISprite successNameSprite;
    public UISprite successNumberSprite;

    [HideInInspector]
    public UILabel infoLabel;
    [HideInInspector]
    public UISprite infoBGSprite;

    private UserSelf user;
    private UtilClub.TYPE_SORT sortType;
    private ClubAction action;
    private bool isInit;
    /// <summary>
    /// Pending texture requests, each mapped to the mesh that should receive its texture; only
    /// requests still present when their callback fires are applied.
    /// </summary>
    private Dictionary<UtilTextureLabel, SkinnedMeshRenderer> textureQueue;
    private SkinnedMeshRenderer shirtNameMesh;
    private SkinnedMeshRenderer shirtNumberMesh;

    private string selectedMemberID;
    private string selectedName;
    private string selectedNumber;
    /// <summary>
    /// Set by the validators when a keystroke is accepted, and cleared once Update or submit
    /// commits the field.
    /// </summary>
    private bool isNameChanged;
    private bool isNumberChanged;
    /// <summary>
    /// Whether selectedNumber passed the config range and uniqueness checks; drives the info text
    /// and the save action.
    /// </summary>
    private bool isNumberValid;
    /// <summary>
    /// Remembers whether the footer save action was enabled, so OnEnable can restore it after the
    /// menu is hidden and shown again.
    /// </summary>
    private bool footerEnabled;
    /// <summary>
    /// Sort orders that sortItem cycles through, in this order.
    /// </summary>
    private UtilClub.TYPE_SORT[] sortAvailable;

    private void Awake()
    {
        user = UserSelf.GetInstance();
        action = ClubAction.GetInstance();

        sortType = UtilClub.TYPE_SORT.SHIRT_NUMBER;
        sortAvailable = new UtilClub.TYPE_SORT[]
        {
            UtilClub.TYPE_SORT.SHIRT_NUMBER,
            UtilClub.TYPE_SORT.PLAYER_NAME,
            UtilClub.TYPE_SORT.REC_POS,
        };

        textureQueue = new Dictionary<UtilTextureLabel, SkinnedMeshRenderer>();

        // create 3d shirt parts
        GameObject partShirtName = UtilGeneral.ShowPrefab("00 Prefab/3D Model/Shirt Name");
        GameObject partShirtNumber = UtilGeneral.ShowPrefab("00 Prefab/3D Model/Shirt Number");
        shirtNameMesh = modelPlayer.attachNewPart(partShirtName, modelPlayer.eqpAcc);
        shirtNumberMesh = modelPlayer.attachNewPart(partShirtNumber, modelPlayer.eqpAcc);
        modelPlayer.gameObject.SetActive(true);

        // init input field
        int characterLimit;
        // Pro clubs and other clubs read their shirt name limit from separate config sections; the
        // same split picks the number range in onNumberInputChange.
        if (UtilClub.GetClubType(user.clubData.clubID).Equals("PRO"))
        {
            characterLimit = SystemConfig.GetInstance().config.confProClubs.shirtNameLimit;
        }
        else
        {
            characterLimit = SystemConfig.GetInstance().config.confAmtClubs.shirtNameLimit;
        }

        nameInput.characterLimit = characterLimit;
        nameInput.keyboardType = UIInput.KeyboardType.Default;
        nameInput.onValidate = validateName;
        EventDelegate.Set(nameInput.onSubmit, onNameInputChange);

        // A two-character limit, together with validateNumber refusing a leading zero, keeps typed
        // values within 1 to 99 before the config range check.
        numberInput.characterLimit = 2;
        numberInput.keyboardType = UIInput.KeyboardType.NumberPad;
        numberInput.onValidate = validateNumber;
        EventDelegate.Set(numberInput.onSubmit, onNumberInputChange);
    }

    /// <summary>
    /// Both steps return early until the first OnEnable has set isInit.
    /// </summary>
    public void refresh()
    {
        adjustList();
        adjustShirt();
    }

    private void OnEnable()
    {
        // One-time setup dresses the mannequin in match kit tinted with the club's home shirt and
        // shorts colours and removes shoes, head and accessory equipment. revertShirt here only
        // loads the name and number, because adjustShirt returns early while isInit is still
        // false; the refresh call below builds the textures.
        if (!isInit)
        {
            // init 3D avatar & equip
            modelPlayer.changeAvatar(user.avatar);

            Color jerseyHome = UtilClub.GetJerseyColor(user.clubData.jerseyColors.home.shirts);
            modelPlayer.changeEquip("EQPA_match0001", "shirt");
            modelPlayer.eqpShirt.material.SetColor("_TintColorRAdd",
                jerseyHome);

            Color shortsHome = UtilClub.GetJerseyColor(user.clubData.jerseyColors.home.shorts);
            modelPlayer.changeEquip("EQPB_match0001", "shorts");
            modelPlayer.eqpShorts.material.SetColor("_TintColorRAdd",
                shortsHome);

            modelPlayer.changeEquip("EQPC_match0001", "socks");
            modelPlayer.removeEquip("shoes");
            modelPlayer.removeEquip("head");
            modelPlayer.removeEquip("acc");

            modelPlayer.cycleAnimationCustom(MannequinModel.CUSTOM_MIDFIELDER);

            revertShirt();

            isInit = true;
        }

        // Restores the save action to the state left by the last validation or revert.
        if (footerEnabled)
        {
            screen.footer.enableAction();
        }
        else
        {
            screen.footer.disableAction();
        }

        extendBlock.gameObject.SetActive(true);
        modelPlayer.gameObject.SetActive(true);
        refresh();
    }

    private void OnDisable()
    {
        extendBlock.gameObject.SetActive(false);
        modelPlayer.gameObject.SetActive(false);
        // Hides the info footer panel that adjustInfoText shows.
        screen.footer.getFooterContent(1).SetActive(false);
    }

    private void Update()
    {
        // Commits a pending edit once its field loses focus, so leaving a field has the same
        // effect as submitting it.
        if (isNameChanged && !nameInput.isSelected)
        {
            onNameInputChange();
        }

        if (isNumberChanged && !numberInput.isSelected)
        {
            onNumberInputChange();
        }
    }

    private void adjustSort()
    {
        if (!isInit)
        {
            return;
        }

        BaseClubData club = user.clubData;

        switch (sortType)
        {
            case UtilClub.TYPE_SORT.PLAYER_NAME:
                sortLabel.text = Localization.Get("1101 Sort - Player Name");
                break;

            case UtilClub.TYPE_SORT.REC_POS:
                sortLabel.text = Localization.Get("1101 Sort - Rec Pos");
                break;

            case UtilClub.TYPE_SORT.SHIRT_NUMBER:
                sortLabel.text = Localization.Get("1101 Sort - Shirt Number");
                break;
        }

        // Reorders the club's member list in place; adjustList then reads club.members in that
        // order.
        UtilClub.SortClubMember(club, sortType);
    }

    private void adjustList()
    {
        if (!isInit)
        {
            return;
        }

        adjustSort();

        // Stays disabled until onItemSelect sees a row toggled on.
        profileButton.isEnabled = false;
        profileButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);

        BaseClubData club = user.clubData;

        int i;
        // Clears every existing toggle: optionCanBeNone is enabled briefly so the group allows all
        // rows to be off, then disabled again so later clicks keep one row selected.
        for (i = 0; i < itemList.Count; i++)
        {
            itemList[i].toggle.optionCanBeNone = true;
            itemList[i].toggle.value = false;
            itemList[i].toggle.optionCanBeNone = false;
        }

        // Grows the pool by cloning the first row, which therefore must exist; each clone is
        // placed by its index, for example the fifth row (i = 4) at y = -300. Existing rows keep
        // their position.
        for (; i < club.numMembers; i++)
        {
            GameObject goItem = UtilGeneral.ShowPrefab(itemList[0].gameObject, itemContainer,
               new Vector3(0f, (-i) * ITEM_HEIGHT, 0f));
            ClubItemNumber item = goItem.GetComponent<ClubItemNumber>();
            itemList.Add(item);
        }

        BaseClubData.ClubJerseyColor homeColor = club.jerseyColors.home;
        // Fills rows in sorted member order with each member's data, shirt number and home
        // colours, and re-ticks the row of the previously selected member so the selection
        // survives a re-sort.
        for (i = 0; i < club.numMembers; i++)
        {
            ClubItemNumber item = itemList[i];
            item.gameObject.SetActive(true);

            string userID = club.members[i];
            int shirtNumber = club.shirtNumbers[userID];
            item.setPlayerData(club.memberData[userID], shirtNumber, homeColor);
            item.refresh();

            if (userID.Equals(selectedMemberID))
            {
                item.toggle.value = true;
            }
        }

        // Rows beyond the member count stay pooled but hidden.
        for (; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }

    private void adjustShirt()
    {
        if (!isInit)
        {
            return;
        }

        // jersey preview
        BaseClubData.ClubJerseyColor homeColor = user.clubData.jerseyColors.home;
        int shirtNumber;
        // The jersey icon is updated only when selectedNumber parses as an integer; otherwise it
        // keeps its previous number.
        if (int.TryParse(selectedNumber, out shirtNumber))
        {
            shirtIconJersey.setJerseyData(ClubItemJersey.JERSEY_TYPE.LINEUP, string.Empty, 
                homeColor.shirts, homeColor.number, shirtNumber, false, false);
            shirtIconJersey.refresh();
        }

        // delete data from previously created textures
        textureQueue.Clear();

        // create new shirt name & number texture
        UtilTextureLabel creator;
        // The queue was cleared first, so callbacks for textures requested by an earlier call find
        // no entry and are dropped. Both new textures use the home jersey number colour.
        Color textureColor = UtilClub.GetJerseyColor(homeColor.number);

        creator = UtilTextureLabel.CreateTextureLabel(
            "00 Prefab/Texture Label/Texture Shirt Name", selectedName, textureColor, onTextureCreated);
        textureQueue.Add(creator, shirtNameMesh);

        creator = UtilTextureLabel.CreateTextureLabel(
            "00 Prefab/Texture Label/Texture Shirt Number", selectedNumber, textureColor, onTextureCreated);
        textureQueue.Add(creator, shirtNumberMesh);
    }

    private void onTextureCreated(UtilTextureLabel creator, Texture texture)
    {
        // Applies the texture only for a request that is still queued, then removes it so a
        // repeated callback does nothing.
        if (textureQueue.ContainsKey(creator))
        {
            textureQueue[creator].material.mainTexture = texture;
            textureQueue.Remove(creator);
        }
    }

    public void onItemSelect()
    {
        // Reacts only to a toggle turning on; turning off leaves selectedMemberID and the profile
        // button as they were.
        if (UIToggle.current.value)
        {
            selectedMemberID = UIToggle.current.GetComponent<ClubItemNumber>().getPlayerData().userID;

            profileButton.isEnabled = true;
            profileButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
        }
    }

    private char validateName(string text, int charIndex, char addedChar)
    {
        // A space is kept only when it is not the first character, not at index 9, and not right
        // after another space. Letters are kept and uppercased, for example 'q' (113) minus 0x20
        // gives 'Q' (81). Anything else returns '\0', which UIInput treats as rejecting the
        // character.
        if (addedChar == ' ')
        {
            if (charIndex != 0 && charIndex != 9 && text[charIndex - 1] != ' ')
            {
                isNameChanged = true;
                return addedChar;
            }
        }
        else if ((addedChar >= 'A' && addedChar <= 'Z') || (addedChar >= 'a' && addedChar <= 'z'))
        {
            if (addedChar >= 'a')
            {
                addedChar = (char)(addedChar - 0x20);
            }

            isNameChanged = true;
            return addedChar;
        }
        return '\0';
    }

    private char validateNumber(string text, int charIndex, char addedChar)
    {
        if (addedChar >= '0' && addedChar <= '9')
        {
            // Digits are accepted except a zero as the first character, so "07" cannot be typed
            // but "70" can.
            if (!(charIndex == 0 && addedChar == '0'))
            {
                isNumberChanged = true;
                return addedChar;
            }
        }
        return '\0';
    }

    private void onNameInputChange()
    {
        // Requires at least two characters after trimming and a value different from the current
        // one; otherwise the edit is discarded. The field is always emptied and the label reset,
        // so the chosen name shows only on the shirt preview.
        string inputName = nameInput.value.Trim();

        if (inputName.Length > 1 && !selectedName.Equals(inputName))
        {
            selectedName = inputName;
            adjustInfoText();
            adjustShirt();
        }

        nameInput.value = string.Empty;
        nameLabel.text = Localization.Get("1101 Number - Shirt Name");

        isNameChanged = false;
    }

    private void onNumberInputChange()
    {
        string inputNumber = numberInput.value;

        // An empty or unchanged entry is ignored. int.Parse only receives digits here because
        // validateNumber filters each keystroke.
        if (inputNumber.Length > 0 && !selectedNumber.Equals(inputNumber))
        {
            selectedNumber = inputNumber;

            int numberCheck = int.Parse(selectedNumber);
            isNumberValid = true;

            List<int> numberRange;
            if (UtilClub.GetClubType(user.clubData.clubID).Equals("PRO"))
            {
                numberRange = SystemConfig.GetInstance().config.confProClubs.shirtNumbers;
            }
            else
            {
                numberRange = SystemConfig.GetInstance().config.confAmtClubs.shirtNumbers;
            }
            // The config range is inclusive, with the first element as the lower bound and the
            // second as the upper; with a range of 1 and 99, 0 fails and 99 passes.
            isNumberValid = numberRange[0] <= numberCheck && numberCheck <= numberRange[1];

            if (isNumberValid)
            {
                // A number already held by another member makes the choice unavailable; the user's
                // own entry is skipped so keeping the current number stays valid.
                foreach (KeyValuePair<string, int> pair in user.clubData.shirtNumbers)
                {
                    if (!(pair.Key.Equals(user.userID)) && pair.Value == numberCheck)
                    {
                        isNumberValid = false;
                        break;
                    }
                }
            }

            adjustInfoText();
            adjustShirt();
        }

        numberInput.value = string.Empty;
        numberLabel.text = Localization.Get("1101 Number - Shirt Number");

        isNumberChanged = false;
    }

    private void adjustInfoText()
    {
        // Shows the info footer and enables the save action only for a valid number; footerEnabled
        // records that choice for OnEnable.
        screen.footer.getFooterContent(1).SetActive(true);

        UtilColor color = UtilColor.GetInstance();
        if (isNumberValid)
        {
            infoLabel.text = Localization.Get("1101 Number - Save");
            infoBGSprite.color = color.colorNumberSave;

            footerEnabled = true;
            screen.footer.enableAction();
        }
        else
        {
            infoLabel.text = Localization.Get("1101 Number - Unavailable");
            infoBGSprite.color = color.colorNumberError;

            footerEnabled = false;
            screen.footer.disableAction();
        }
    }

    public void revertShirt()
    {
        revertShirtData(true);
    }

    /// <summary>
    /// Discards unsaved edits by reloading the name (uppercased, matching validateName) and the
    /// number from user data, and disables save. Passing false skips rebuilding the shirt textures
    /// and jersey icon.
    /// </summary>
    public void revertShirtData(bool refreshAsset)
    {
        screen.footer.getFooterContent(1).SetActive(false);

        successNameSprite.gameObject.SetActive(false);
        successNumberSprite.gameObject.SetActive(false);

        selectedName = user.nameShirt.ToUpper();
        selectedNumber = UtilTextFormat.FormatNumber(user.clubData.shirtNumbers[user.userID]);

        isNumberValid = true;
        footerEnabled = false;
        screen.footer.disableAction();

        if (refreshAsset)
        {
            adjustShirt();
        }
    }

    public void sortItem()
    {
        // Steps to the next entry and wraps: from REC_POS at index 2, (2 + 1) % 3 = 0 gives
        // SHIRT_NUMBER.
        int sortTypeIndex = UtilGeneral.GetArrayIndex(sortAvailable, sortType);
        sortTypeIndex = (sortTypeIndex + 1) % sortAvailable.Length;

        sortType = sortAvailable[sortTypeIndex];
        adjustList();
    }

    public void viewPlayerDetail()
    {
        if (!string.IsNullOrEmpty(selectedMemberID))
        {
            UserDataGetter.GetInstance().getUserOther(selectedMemberID, onGetDataOther);
        }
    }

    /// <summary>
    /// Sends the pending number and name to ClubAction and reads an error code from the JSON
    /// response.
    /// </summary>
    public void setShirtNumberSelf()
    {
        int shirtNumber = int.Parse(selectedNumber);
        string shirtName = selectedName;

        JObject res = action.setShirtNumberSelf(shirtNumber, shirtName);
        string error = (string)res["error"];

        switch (error)
        {
            // "#0" is treated as success; any other code is shown in a localized error popup, with
            // the code used as the message key.
            case "#0":
            {
                // reload shirt data from the user data
                revertShirtData(false);
                adjustList();
                break;
            }

            default:
            {
                GeneralPopup.ShowErrorLocalize(
                    "0000 Error - Title",
                    error, "0000 Confirmation - OK");
                break;
            }
        }
    }

    /// <summary>
    /// Callback for getUserOther; opens a profile popup for the fetched member.
    /// </summary>
    private void onGetDataOther(BaseUser userOther)
    {
        GameObject goPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Profile - Root");
        ProfilePopup pop = goPopup.GetComponent<ProfilePopup>();

        pop.setType(ProfilePopup.PROFILE_TYPE.OTHER);
        pop.setUser(userOther);
    }
}
