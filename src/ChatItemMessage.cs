/*
 * Shows one chat line: the message, a localized generation label, the sender's name, the local
 * time as hour and minute, and the club logo. ChatItemMessage.setData only stores the data;
 * refresh draws it. refresh returns early until Awake has found the child labels by name, and also
 * while no data is set. OnEnable redraws, so a recycled item shows its current data again. A
 * clubID of "-" loads the free-agent logo; any other ID loads "logo_" plus that ID.
 */
using UnityEngine;

public class ChatItemMessage : MonoBehaviour
{
    private UILabel messageLabel;
    private UILabel genLabel;
    private UILabel nameLabel;
    private UILabel timeLabel;
    private UtilUITextureSwitcher clubLogoTexture;
    
    private CompactMenuChat.ChatData mChatData;

    private bool isInit;

    private void Awake()
    {
        messageLabel = this.transform.Find("Label Chat").GetComponent<UILabel>();
        genLabel = this.transform.Find("Label Generation").GetComponent<UILabel>();
        nameLabel = this.transform.Find("Label Player").GetComponent<UILabel>();
        timeLabel = this.transform.Find("Label Time").GetComponent<UILabel>();
        clubLogoTexture = this.transform.Find("Texture Logo Club").GetComponent<UtilUITextureSwitcher>();

        isInit = true;
    }

    private void OnEnable()
    {
        this.refresh();
    }

    public void setData(CompactMenuChat.ChatData data)
    {
        mChatData = data;
    }

    public void refresh()
    {
        if (!isInit || mChatData == null)
        {
            return;
        }

        messageLabel.text = mChatData.message;
        genLabel.text = string.Format(Localization.Get("0000 General - Generation"), mChatData.generation);
        nameLabel.text = mChatData.name;
        timeLabel.text = UtilTime.GetFormattedLocalTime(mChatData.date, UtilTime.TimeFormat.HOURMINUTE);

        if (mChatData.clubID == "-")
        {
            clubLogoTexture.loadTexture("logo_FreeAgent");
        }
        else
        {
            clubLogoTexture.loadTexture("logo_" + mChatData.clubID);
        }

    }
}
