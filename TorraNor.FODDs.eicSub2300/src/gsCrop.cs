using System;
using TorraNor.COM.FODM;

namespace TorraNor.FODDs.eicSub2300
{
	public class gsCrop
	{
		private string _key;
		private string _name;
		private int _tag;

		public gsCrop(string name, int tag)
		{
			_name = name;
			_tag = tag;
			// A null name throws here.
			_key = NameToKey(name);
		}

		public string Key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public int Tag
		{
			get
			{
				return _tag;
			}
		}

		//	removes anything in parantheses in the crop name to come up
		//	with a key in order to find a match in the crop_hashtable
		private string NameToKey(string name)
		{
			string x = name;

			int pos;
			pos = x.IndexOf("(");

			// A name without "(" is used untrimmed as the key.
			if (pos >= 0)
			{
				// Keeps only the text before the first "(" and trims it, so "Corn (Yellow)"
				// becomes "Corn". A name starting with "(" gives an empty key.
				x = x.Substring(0,pos);
				x = x.Trim();
			}

			return x;
		}
	}
}
