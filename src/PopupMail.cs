/*
 * The mail popup (Popup Mail, opened from the home footer): lists the mails that MailGetter serves,
 * a row cloned from the template for each (subject, first line of the content, unread mark).
 * Tapping a row shows the mail and marks it read; the delete button removes the shown mail.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupMail : MonoBehaviour
{
	private const int ROW_HEIGHT = 90;

	public Transform container;
	public GameObject blockMail;

	public GameObject menuDetail;
	public UILabel labelSubject;
	public UILabel labelContent;
	public UIButton btnDelete;

	private List<BaseMail> mails;
	private List<GameObject> rows = new List<GameObject>();
	private BaseMail shownMail;

	void Awake()
	{
		blockMail.SetActive(false);
		menuDetail.SetActive(false);
		EventDelegate.Set(btnDelete.onClick, deleteMail);
	}

	void Start()
	{
		MailGetter.GetInstance().getUserMail(fillMails, false);
	}

	void OnDestroy()
	{
		MailGetter.GetInstance().cancelGetMail();
	}

	private void fillMails(List<BaseMail> mailList)
	{
		mails = mailList;
		foreach (GameObject row in rows) Destroy(row);
		rows.Clear();
		if (mails == null) return;

		for (int i = 0; i < mails.Count; i++)
		{
			BaseMail mail = mails[i];
			GameObject row = (GameObject)Instantiate(blockMail);
			row.transform.parent = container;
			row.transform.localScale = Vector3.one;
			row.transform.localPosition = new Vector3(0, -i * ROW_HEIGHT, 0);

			row.transform.Find("Label Subject").GetComponent<UILabel>().text = mail.subject;
			row.transform.Find("Label Content").GetComponent<UILabel>().text = mail.content.Split('\n')[0];
			row.transform.Find("Sprite Unread").gameObject.SetActive(!mail.read);
			EventDelegate.Set(row.GetComponent<UIButton>().onClick, () => showMail(mail));

			row.SetActive(true);
			rows.Add(row);
		}
	}

	private void showMail(BaseMail mail)
	{
		shownMail = mail;
		labelSubject.text = mail.subject;
		labelContent.text = mail.content;
		menuDetail.SetActive(true);

		MailGetter.GetInstance().readMail(mail.mailID);
		fillMails(mails);
	}

	private void deleteMail()
	{
		MailGetter.GetInstance().deleteSpecificMail(shownMail.mailID);
		menuDetail.SetActive(false);
		fillMails(mails);
	}
}
