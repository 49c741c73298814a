/*
 * Holds a title, content, info URL and image URL for sharing. The constructor fills all four
 * through the setters, which leave each value unchecked and still changeable afterwards.
 */
using UnityEngine;

public class ShareCode {
	private string title;
	private string content;
	private string infoUrl;
	private string imageUrl;
	
	public ShareCode(string title,string content,string infoUrl,string imageUrl){
		Title = title;
		Content = content;
		InfoUrl = infoUrl;
		ImageUrl = imageUrl;
	}
	public string Title {
		get {
			return title;
		}
		set {
			title = value;
		}
	}

	public string Content {
		get {
			return content;
		}
		set {
			content = value;
		}
	}

	public string InfoUrl {
		get {
			return infoUrl;
		}
		set {
			infoUrl = value;
		}
	}

	public string ImageUrl {
		get {
			return imageUrl;
		}
		set {
			imageUrl = value;
		}
	}
}
