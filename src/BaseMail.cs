/// <summary>
/// Mail from the server; mail_id and mailID write the same field.
/// </summary>
public class BaseMail
{
	private string _mailID;

	// json parse
	public string mail_id	{ set { _mailID = value; } }
	public string mailID	{ get { return _mailID; } set { _mailID = value; } }
	public string subject;
	public string content;
	public int expire;
	public bool read;
}
