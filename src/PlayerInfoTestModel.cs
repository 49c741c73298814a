/// <summary>
/// Plain data holder for a username, phone number and email address, each read and written through
/// a get/set property with no checks.
/// </summary>
public class PlayerInfoTestModel{
	private string username;
	private string phoneNum;
	private string emailAdress;

	public string Username{
		get{ return username;}
		set{ username = value;}
	}

	public string PhoneNum{
		get{ return phoneNum;}
		set{ phoneNum = value;}
	}

	public string EmailAdress{
		get{ return emailAdress;}
		set{ emailAdress = value;}
	}
}
