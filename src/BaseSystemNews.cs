/*
 * Holds one news entry: id, image, title and content strings plus an int timestamp, with news_id
 * and newsID writing the same field.
 */
using UnityEngine;

public class BaseSystemNews{
	private string _newsID;
	private string _image;
	private string _title;
	private string _content;
	private int _timestamp;
	
	public string news_id{
		set{ _newsID = value; }
	}
	public string newsID{
		set{ _newsID = value; }
		get{ return _newsID; }
	}
	public string image{
		set{ _image = value; }
		get{ return _image; }
	}
	public string title{
		set{ _title = value; }
		get{ return _title; }
	}
	public string content{
		set{ _content = value; }
		get{ return _content; }
	}
	public int timestamp{
		set{ _timestamp = value; }
		get{ return _timestamp; }
	}
}
