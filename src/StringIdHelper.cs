/*
 * Converts a serialized id name into a string-table id on first use, caches it, and returns the
 * matching text.
 */
using System;

[Serializable]
public class StringIdHelper
{
	public string id;
	protected StringTable.StringId? _strID;

	protected StringTable.StringId strID
	{
		get
		{
			if (!this._strID.HasValue)
			{
				// A name that is not in the enum is cached as StringId.Null instead of throwing
				// from Enum.Parse.
				if (Enum.IsDefined(typeof(StringTable.StringId), this.id))
				{
					this._strID = (StringTable.StringId)Enum.Parse(typeof(StringTable.StringId), this.id);
				}
				else
				{
					this._strID = StringTable.StringId.Null;
				}
			}
			return this._strID.Value;
		}
	}

	public string Value
	{
		get
		{
			// Returns an empty string while no StringTable exists.
			if (StringTable.instance == null)
			{
				return string.Empty;
			}
			return StringTable.instance.GetItem(this.strID);
		}
	}
}
